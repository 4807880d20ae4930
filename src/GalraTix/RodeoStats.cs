/*
 * Times a rodeo run and counts its penalties by listening to static events from cones, barrels,
 * chain ends, the start gate, loads, pipes and target pads. A run starts on the first start-gate
 * pass or load start, and stops when a pipe completes or a target is reached. GetRodeoStats
 * formats the result as text.
 */
using UnityEngine;

namespace GalraTix
{
    public class RodeoStats : MonoBehaviour
    {
        private bool rodeoStarted = false;

        public bool RodeoStarted => rodeoStarted;

        /// <summary>
        /// Seconds, advanced by frame time only while a run is on.
        /// </summary>
        private float rodeoTimer;

        /// <summary>
        /// These keep counting whether or not a run is on; only StartRodeo and ResetStats clear
        /// them.
        /// </summary>
        private int conesHit, barrelsHit, chainPenalites;

        private void OnEnable()
        {
            Cone.coneHit += ConeHit;
            Barrel.barrelHit += BarrelHit;
            EndOfChain.endOfChainOffGround += EndOfChainOffGround;
            TargetPad.targetReached += TargetReached;
            StartGate.gatePassed += StartGatePassed;
            PickableLoad.startRodeo += PickableLoadStart;
            RodeoPipe.rodeoPipeComplete += rodeoPipeComplete;

        }
        private void OnDisable()
        {
            Cone.coneHit -= ConeHit;
            Barrel.barrelHit -= BarrelHit;
            EndOfChain.endOfChainOffGround -= EndOfChainOffGround;
            TargetPad.targetReached -= TargetReached;
            StartGate.gatePassed -= StartGatePassed;
            PickableLoad.startRodeo -= PickableLoadStart;
            RodeoPipe.rodeoPipeComplete -= rodeoPipeComplete;
        }

        void Update()
        {
            if (rodeoStarted)
            {
                // Time.deltaTime is scaled time, so the timer follows the game's time scale.
                rodeoTimer += Time.deltaTime;
            }
        }

        #region Event Handlers

        private void ConeHit(Cone cone)
        {
            conesHit++;
        }

        private void BarrelHit(Barrel barrel)
        {
            barrelsHit++;
        }

        private void EndOfChainOffGround(EndOfChain obj)
        {
            chainPenalites++;
        }

        private void PickableLoadStart(PickableLoad load)
        {
            // Ignored while a run is on, so a second trigger does not reset the counts mid-run.
            if (rodeoStarted) return;

            StartRodeo();
        }

        private void StartGatePassed(StartGate gate)
        {
            if (rodeoStarted) return; 

            StartRodeo();
        }

        private void rodeoPipeComplete(RodeoPipe pipe)
        {
            // Stopping keeps the time and counts, so GetRodeoStats can report them until the next
            // start.
            StopRodeo();
        }

        private void TargetReached(TargetPad pad)
        {
            StopRodeo();
        }


        #endregion


        public void StartRodeo()
        {
            // Clears the previous run's time and counts before timing begins.
            ResetStats();
            rodeoStarted = true;
        }

        public void StopRodeo()
        {
            rodeoStarted = false;
        }

        public void ResetStats()
        {
            rodeoStarted = false;
            rodeoTimer = 0;
            conesHit = 0;
            barrelsHit = 0;
            chainPenalites = 0;
        }

        public string GetRodeoStats()
        {
            // Example: 125.7 seconds gives 2 minutes and floor(5.7) = 5 seconds, shown as "2:05";
            // minutes are not padded.
            int minutes = Mathf.FloorToInt(rodeoTimer / 60F);
            int seconds = Mathf.FloorToInt(rodeoTimer - minutes * 60);

            string stats = string.Format("Rodeo Time: {0}:{1}\n", minutes, seconds.ToString("00"));

            // A penalty line appears only when its count is nonzero.
            if (conesHit > 0)
            {
                stats += string.Format("\nCones Hit: {0}\n", conesHit);
            }

            if(barrelsHit > 0)
            {
                stats += string.Format("\nBarrels Hit: {0}\n", barrelsHit);
            }

            if (chainPenalites > 0)
            {
                stats += string.Format("\nChain Penalties: {0}\n", chainPenalites);
            }


            return stats;
        }
    }
}
