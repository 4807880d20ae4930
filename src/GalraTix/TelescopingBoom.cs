/*
 * Telescopes a crane boom by sliding the Container transform of each section along its local x
 * axis. BuildBoom must run first: it collects up to eight "Boom Section N" objects for the crane
 * and parents any jibs to the outermost one. Manual input goes through Move, which moves one
 * section per call and writes the measured length back into CurrentBoomLength. Auto-boom goes
 * through Telescope, which runs Telescoping (one section at a time, chained by the boomIsMoving
 * flag) or Telescoping2 (every section each frame) until the measured length in feet reaches
 * CurrentBoomLength. Two-block events for this craneID stop auto-boom and block outward moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nova;
using UnityEngine;

namespace GalraTix
{
    /// <summary>
    /// Handles the Telescoping of Each Boom Segment
    /// </summary>
    public class TelescopingBoom : CraneControl
    {
        /// <summary>
        /// Index 0 is the base section, which is never translated and serves only as the inner cap
        /// reference for index 1; sections at index 1 and up are the ones that move.
        /// </summary>
        public List<BoomSegment> BoomSegments { get; set; } = new List<BoomSegment>();

        /// <summary>
        /// Handshake between Telescoping and TelescopeCo: it is set before a section starts and
        /// cleared when that section's coroutine finishes.
        /// </summary>
        bool boomIsMoving;
        bool telescopingOut;

        /// <summary>
        /// Null until BuildBoom runs; every movement path reads it.
        /// </summary>
        private LVCraneData MyCraneData;
        /// <summary>
        /// Carries the craneID and the signed step passed to MoveBoomSegment.
        /// </summary>
        public static event Action<int, float> boomLengthChange;

        /// <summary>
        /// Handles are kept so that a new auto-boom command or a two-block event can stop the run
        /// in progress.
        /// </summary>
        Coroutine autoTelescopingCo;
        Coroutine autoTelescopingSegmentCo;

        TelescopingType telescopingType;

        /// <summary>
        /// Both speeds stay at 1 until SetParameters is called.
        /// </summary>
        private float boomInSpeed = 1;
        private float boomOutSpeed = 1;

        public static event Action<int> twoBlockWarning;
        public static event Action<int> clearTwoBlockWarning;
        /// <summary>
        /// Set and cleared only by the two-block events for this crane; while true, auto-boom is
        /// ignored and manual outward input is refused.
        /// </summary>
        bool twoBlockDetected;

        private void OnEnable()
        {
            TwoBlockDetection.twoBlockDetected += TwoBlockDetected;
            TwoBlockDetection.twoBlockCleared += TwoBlockedCleared;
        }
        private void OnDisable()
        {
            TwoBlockDetection.twoBlockDetected -= TwoBlockDetected;
            TwoBlockDetection.twoBlockCleared -= TwoBlockedCleared;
        }

        /// <summary>
        /// Intializes what Crane we are on and then adds Subsections to each Boom System
        /// </summary>
        /// <param name="_lVCraneData"></param>
        public void BuildBoom(LVCraneData _lVCraneData)
        {
            MyCraneData = _lVCraneData;
            craneID = MyCraneData.CraneID;
            // Section numbers 1 to 8 are tried; missing ones are skipped, so list indices do not
            // have to match section numbers.
            for (int i = 1; i < 9; i++)
            {
                GameObject BoomSection = Utilities.FindObjectByDescription("Boom Section " + i.ToString(), craneID);
                // Child 0 is always the segment whose x scale becomes Size; the cap is child 4
                // when there are at least five children, otherwise child 1.
                if (BoomSection != null && BoomSection.transform.childCount >= 5) //Reworking for new Boom System with Guides
                {
                    BoomSegments.Add(new BoomSegment(BoomSection.transform, BoomSection.transform.GetChild(0), BoomSection.transform.GetChild(4)));
                }
                else if (BoomSection != null) //Original Boom System
                {
                    BoomSegments.Add(new BoomSegment(BoomSection.transform, BoomSection.transform.GetChild(0), BoomSection.transform.GetChild(1)));
                }
            }

            // Jibs ride with the outermost section by being parented to its Container; this needs
            // at least one section to have been found.
            if (_lVCraneData.Jib != null)
            {
                _lVCraneData.Jib.transform.SetParent(BoomSegments[BoomSegments.Count - 1].Container);
            }
            if (_lVCraneData.Jib2 != null)
            {
                _lVCraneData.Jib2.transform.SetParent(BoomSegments[BoomSegments.Count - 1].Container);
            }
            if (_lVCraneData.Jibgantry != null)
            {
                _lVCraneData.Jibgantry.transform.SetParent(BoomSegments[BoomSegments.Count - 1].Container);
            }
            if (_lVCraneData.Jibgantry2 != null)
            {
                _lVCraneData.Jibgantry2.transform.SetParent(BoomSegments[BoomSegments.Count - 1].Container);
            }
            if (_lVCraneData.Jibinsert != null)
            {
                _lVCraneData.Jibinsert.transform.SetParent(BoomSegments[BoomSegments.Count - 1].Container);
            }
        }

        /// <summary>
        /// Autoboom command that was given from the autoboom window
        /// </summary>
        /// <param name="segmentPercentages"></param>
        /// <param name="_telescopingOut"></param>
        public void Telescope(List<float> segmentPercentages, bool _telescopingOut)
        {
            // While two-blocked, auto commands are dropped rather than queued.
            if (twoBlockDetected) { return; }

            // A coroutine stopped midway never clears boomIsMoving, so it is reset here; otherwise
            // the new Telescoping run would wait on it forever.
            boomIsMoving = false;

            telescopingOut = _telescopingOut;

            if (autoTelescopingCo != null)
                StopCoroutine(autoTelescopingCo);
            if (autoTelescopingSegmentCo != null)
                StopCoroutine(autoTelescopingSegmentCo);

            // The type set by SetParameters takes effect at the next command; a type not listed
            // here starts no coroutine.
            switch (telescopingType)
            {
                case TelescopingType.Type1:
                    autoTelescopingCo = StartCoroutine(Telescoping());
                    break;
                case TelescopingType.Type2:
                    autoTelescopingCo = StartCoroutine(Telescoping2());
                    break;
            }
        }
        /// <summary>
        /// Extending runs from the outermost section inward, and retracting from index 1 outward.
        /// Each iteration waits until the previous section's TelescopeCo has cleared boomIsMoving.
        /// </summary>
        private IEnumerator Telescoping()
        {
            if (telescopingOut)
            {
                for (int i = BoomSegments.Count - 1; i >= 1; i--)
                {
                    while (boomIsMoving) { yield return null; }
                    boomIsMoving = true;
                    // A section is started only while the measured length in feet is still short
                    // of the target CurrentBoomLength.
                    if (MyCraneData.CalculateBoomLength().ToFeet() < MyCraneData.CurrentBoomLength)
                    {
                        // Index 1 extends only to 98% of its Size and the others to 100%; for
                        // example, Size 12 gives a limit of 11.76 for index 1.
                        autoTelescopingSegmentCo = StartCoroutine(TelescopeCo(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, i == 1 ? 98 : 100));
                    }
                }
            }
            else
            {
                for (int i = 1; i < BoomSegments.Count; i++) //Goes through each boom segment
                {
                    while (boomIsMoving) { yield return null; }
                    boomIsMoving = true;
                    if (MyCraneData.CalculateBoomLength().ToFeet() > MyCraneData.CurrentBoomLength)
                    {
                        autoTelescopingSegmentCo = StartCoroutine(TelescopeCo(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, 0));
                    }
                    
                }
            }
        }
        /// <summary>
        /// Every moving section is advanced by a fraction of the speed each frame, so they extend
        /// or retract together. The loop ends after any frame in which the length check reports
        /// that the target has been reached.
        /// </summary>
        private IEnumerator Telescoping2()
        {
            boomIsMoving = true;
            if (telescopingOut)
            {
                while (boomIsMoving)
                {
                    for (int i = BoomSegments.Count - 1; i >= 1; i--)
                    {
                        if (MyCraneData.CalculateBoomLength().ToFeet() < MyCraneData.CurrentBoomLength)
                        {
                            Telescope2(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, i == 1 ? 98 : 100);
                        }
                        else
                        {
                            boomIsMoving = false;
                        }
                    }
                    yield return null;
                }
            }
            else
            {
                while (boomIsMoving)
                {
                    for (int i = 1; i < BoomSegments.Count; i++)
                    {
                        if (MyCraneData.CalculateBoomLength().ToFeet() > MyCraneData.CurrentBoomLength)
                        {
                            Telescope2(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, 0);
                        }
                        else
                        {
                            boomIsMoving = false;
                        }
                    }
                    yield return null;
                }
            }

        }

        /// <summary>
        /// Calculates adjustment of the segment in Auto-Boom to stop when reached the set target
        /// </summary>
        /// <param name="boomSegment"></param>
        /// <param name="boomCap1"></param>
        /// <param name="boomCap2"></param>
        /// <param name="boomPercentage"></param>
        /// <returns></returns>
        IEnumerator TelescopeCo(BoomSegment boomSegment, Transform boomCap1, Transform boomCap2, float boomPercentage)
        {
            // boomDistance is the allowed extension; for example, Size 10 at 98 gives 9.8.
            // Extension is measured as the cap-to-cap distance minus the inner cap's x scale.
            float boomLength = boomSegment.Size;
            float boomDistance = (boomLength) * (boomPercentage/100);
            float padding = (boomCap1.localScale.x);
            float BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
            // Outward speed is negative, so Translate(Vector3.left * delta) moves the container
            // along local +x when extending and local -x when retracting.
            float TelescopingSpeed = telescopingOut == true ? -boomOutSpeed : boomInSpeed;
            if (TelescopingSpeed < 0)
            {
                // Stops when either the section reaches its percentage limit or the whole boom
                // reaches the target length.
                while ((BoomLengthCalc) < boomDistance && MyCraneData.CalculateBoomLength().ToFeet() < MyCraneData.CurrentBoomLength)
                {
                    float delta;
                    yield return null;
                    // The yield comes first, so movement begins the frame after start. When the
                    // remaining gap in feet is smaller than this frame's step, the step shrinks to
                    // a fixed 0.1 ft, converted to meters and negative here, to limit overshoot.
                    delta = Mathf.Abs(MyCraneData.CalculateBoomLength().ToFeet() - MyCraneData.CurrentBoomLength) < Mathf.Abs((Time.deltaTime * TelescopingSpeed).ToFeet()) ? -0.1f.ToMeters() : Time.deltaTime * TelescopingSpeed;
                    boomSegment.Container.Translate(Vector3.left * delta);
                    BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
                }
            }
            else
            {
                float testlog = MyCraneData.CalculateBoomLength().ToFeet();
                while ((BoomLengthCalc) > boomDistance && MyCraneData.CalculateBoomLength().ToFeet() > MyCraneData.CurrentBoomLength)
                {
                    float delta;
                    yield return null;
                    // Same clamp as when extending, with a positive 0.1 ft step for retraction.
                    delta = Mathf.Abs(MyCraneData.CalculateBoomLength().ToFeet() - MyCraneData.CurrentBoomLength) < (Time.deltaTime * TelescopingSpeed).ToFeet() ? 0.1f.ToMeters() : Time.deltaTime * TelescopingSpeed;
                    boomSegment.Container.Translate(Vector3.left * delta);
                    BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
                    testlog = MyCraneData.CalculateBoomLength().ToFeet();
                }
            }
            // Releases Telescoping to start the next section. When the coroutine is stopped this
            // line never runs, which is why Telescope resets the flag.
            boomIsMoving = false;
        }

        /// <summary>
        /// Single-frame counterpart of TelescopeCo, with the same limits but without the small-step
        /// clamp.
        /// </summary>
        void Telescope2(BoomSegment boomSegment, Transform boomCap1, Transform boomCap2, float boomPercentage)
        {
            float boomLength = boomSegment.Size;
            float boomDistance = (boomLength) * (boomPercentage / 100);
            float padding = (boomCap1.localScale.x);
            float BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
            float TelescopingSpeed = telescopingOut == true ? -boomOutSpeed : boomInSpeed;
            // The divisor counts the non-moving base too; for example, with 4 sections and
            // boomOutSpeed 2, each moving section steps 0.5 × deltaTime per frame.
            TelescopingSpeed /= BoomSegments.Count;
            if (TelescopingSpeed < 0)
            {
                if ((BoomLengthCalc) < boomDistance && MyCraneData.CalculateBoomLength().ToFeet() < MyCraneData.CurrentBoomLength)
                {
                    boomSegment.Container.Translate(Vector3.left * Time.deltaTime * TelescopingSpeed);
                    BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
                }
            }
            else
            {
                float testlog = MyCraneData.CalculateBoomLength().ToFeet();
                if ((BoomLengthCalc) > boomDistance && MyCraneData.CalculateBoomLength().ToFeet() > MyCraneData.CurrentBoomLength)
                {
                    boomSegment.Container.Translate(Vector3.left * Time.deltaTime * TelescopingSpeed);
                    BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
                    testlog = MyCraneData.CalculateBoomLength().ToFeet();
                }
            }
        }

        /// <summary>
        /// Function that is used in the Lift Plan Section that takes user changes and applies it.
        /// </summary>
        /// <param name="sensitivity"></param>
        public override void Move(float sensitivity)
        {
            // Zero input returns before the two-block checks, so it neither warns nor clears the
            // warning.
            if (sensitivity == 0) { return; }

            // Compared against the raw input before the control curve: below pqcZero it is refused
            // with a warning, and at or above it the warning is cleared and the move proceeds.
            if(twoBlockDetected && sensitivity < LVCraneController.pqcZero)
            {
                twoBlockWarning?.Invoke(craneID);
                return;
            }
            else if(twoBlockDetected && sensitivity >= LVCraneController.pqcZero)
            {
                clearTwoBlockWarning?.Invoke(craneID);
            }

            //Adjust movement with Control Behaviour type.
            sensitivity = controlCurve.GetControlValue(sensitivity * Time.fixedDeltaTime) / Time.fixedDeltaTime;

            //Backwards
            if (sensitivity < 0)
            {
                // Negative input extends: the search starts at the outermost section and moves the
                // first one not past its limit (98% for index 1, 100% otherwise), so sections
                // extend from the tip inward.
                for (int i = BoomSegments.Count - 1; i >= 1; i--)
                {
                    if (!IsBoomAtMax(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, i == 1 ? 98 : 100))
                    {
                        MoveBoomSegment(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, sensitivity * boomOutSpeed);
                        return;
                    }
                }
            }
            else //Forward
            {
                // Positive input retracts from index 1 outward. With a limit of 0, a section
                // counts as fully in only once its cap distance falls below the inner cap's x
                // scale.
                for (int i = 1; i < BoomSegments.Count; i++)
                {
                    if (!IsBoomAtMin(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, 0))
                    {
                        MoveBoomSegment(BoomSegments[i], BoomSegments[i - 1].Cap, BoomSegments[i].Cap, sensitivity * boomInSpeed);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Translates the container, notifies listeners, then writes the measured length back into
        /// CurrentBoomLength so that the auto-boom target follows the manual position.
        /// </summary>
        void MoveBoomSegment(BoomSegment boomSegment, Transform boomCap1, Transform boomCap2, float TelescopingSpeed)
        {
            if (TelescopingSpeed < 0)
            {
                boomSegment.Container.Translate(Vector3.left * TelescopingSpeed);
                boomLengthChange?.Invoke(craneID, TelescopingSpeed);
            }
            else
            {
                boomSegment.Container.Translate(Vector3.left * TelescopingSpeed);
                boomLengthChange?.Invoke(craneID, TelescopingSpeed);
            }

            MyCraneData.CurrentBoomLength = MyCraneData.CalculateBoomLength().ToFeet();
        }

        /// <summary>
        /// Checking if the section is at a max
        /// </summary>
        /// <param name="boomSegment"></param>
        /// <param name="boomCap1"></param>
        /// <param name="boomCap2"></param>
        /// <param name="boomPercentage"></param>
        /// <returns></returns>
        bool IsBoomAtMax(BoomSegment boomSegment, Transform boomCap1, Transform boomCap2, float boomPercentage)
        {
            // Strict comparison: a section exactly at its limit still counts as not at max and can
            // take one more step past it.
            float boomLength = boomSegment.Size;
            float boomDistance = (boomLength) * (boomPercentage / 100);
            float padding = boomCap1.localScale.x;
            float BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
            if ((BoomLengthCalc) > boomDistance)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Checking if the section is at a min
        /// </summary>
        /// <param name="boomSegment"></param>
        /// <param name="boomCap1"></param>
        /// <param name="boomCap2"></param>
        /// <param name="boomPercentage"></param>
        /// <returns></returns>
        bool IsBoomAtMin(BoomSegment boomSegment, Transform boomCap1, Transform boomCap2, float boomPercentage)
        {
            // Strict comparison, mirroring IsBoomAtMax; a measured extension of exactly 0 is not
            // treated as at min.
            float boomLength = boomSegment.Size;
            float boomDistance = (boomLength) * (boomPercentage / 100);
            float padding = boomCap1.localScale.x;
            float BoomLengthCalc = Vector3.Distance(boomCap1.position, boomCap2.position) - padding;
            if ((BoomLengthCalc) < boomDistance)
            {
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Sets parameters from configuraitons
        /// </summary>
        /// <param name="boomInSpeed"></param>
        /// <param name="boomOutSpeed"></param>
        /// <param name="telescopingType"></param>
        public void SetParameters(float boomInSpeed, float boomOutSpeed, TelescopingType telescopingType)
        {
            // The speeds scale both manual steps and auto-boom frame steps.
            this.boomInSpeed = boomInSpeed;
            this.boomOutSpeed = boomOutSpeed;
            this.telescopingType = telescopingType;
        }

        /// <summary>
        /// Two Block reset
        /// </summary>
        /// <param name="craneID"></param>
        private void TwoBlockedCleared(int craneID)
        {
            // Events for other cranes are ignored because the event is static and shared by all
            // booms.
            if (craneID != this.craneID) { return; }
            twoBlockDetected = false;
        }
        /// <summary>
        /// Two Block detection if should stop moving 
        /// </summary>
        /// <param name="craneID"></param>
        private void TwoBlockDetected(int craneID)
        {
            // Only this crane's auto-boom coroutines are stopped; boomIsMoving is left as it is
            // until the next Telescope call.
            if (craneID != this.craneID) { return; }

            twoBlockDetected = true;
            if (autoTelescopingCo != null)
                StopCoroutine(autoTelescopingCo);
            if (autoTelescopingSegmentCo != null)
                StopCoroutine(autoTelescopingSegmentCo);
        }

        /// <summary>
        /// Size is read once from the segment's local x scale at construction, so later scale
        /// changes do not affect the limits. Container is the transform that moves, and Cap marks
        /// the section end used for distance checks.
        /// </summary>
        [Serializable]
        public class BoomSegment
        {
            public Transform Container { get; set; }
            public Transform Segement { get; set; }
            public Transform Cap { get; set; }
            public float Size { get; set; }
            public BoomSegment(Transform container, Transform segement, Transform cap)
            {
                Container = container;
                Segement = segement;
                Cap = cap;
                Size = segement.localScale.x;
            }
        }
    }
}
