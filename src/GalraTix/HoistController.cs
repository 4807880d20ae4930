/*
 * Sums hoist speed requests and, once per physics step, writes the negated sum as the spawn speed
 * of link 1 of a Filo Cable, then clears the sum.
 */
using Filo;
using UnityEngine;
using UnityEngine.Serialization;

namespace GalraTix
{
    public class HoistController : MonoBehaviour
    {

        [Header("Solver")]
        public GameObject solverObj;

        private Cable cable;

        private Cable.Link link;
        
        private float speed;

        private void FixedUpdate()
        {
            MoveHoistLine(speed);

            speed = 0;

        }

        public void SetHoistSpeed(float speed)
        {
            this.speed += speed;
        }

        private void MoveHoistLine(float speed)
        {
            // Until the solver object and Cable are both found, a step only looks them up and
            // discards that step's speed.
            if (solverObj == null)
            {
                solverObj = GameObject.Find("IXTELIXHoistPullSolver");
                cable = solverObj?.GetComponent<Cable>();
                return;
            }
            if(cable == null)
            {
                cable = solverObj.GetComponent<Cable>();
                return;
            }
            link = cable.links[1];
            link.cableSpawnSpeed = -speed;
            cable.links[1] = link;
        }
    }
}
