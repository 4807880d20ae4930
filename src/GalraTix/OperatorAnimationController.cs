using UnityEngine;

namespace GalraTix
{
    public class OperatorAnimationController : MonoBehaviour
    {
        private const string LEFTGRIP = "LeftGripping";
        private const string RIGHTGRIP = "RightGripping";
        
        private Animator animator;
        private LVCraneController controller;

        /// <summary>
        /// Grip hold in seconds: input at 10.0 keeps the hand gripping until 12.0.
        /// </summary>
        private float gripDelay = 2.0f;

        /// <summary>
        /// These start at zero, so events within the first two seconds set both grips.
        /// </summary>
        private float timeOfLastInputLeft;
        private float timeOfLastInputRight;
        
        void OnEnable()
        {
            animator = GetComponent<Animator>();
            if (controller != null)
            {
                controller.joystickMovement += MoveJoystick;
            }
        }
        
        void OnDisable()
        {
            if (controller != null)
            {
                controller.joystickMovement -= MoveJoystick;
            }
        }

        /// <summary>
        /// Method to setup the proper references for the Human
        /// </summary>
        public void SetUp(int craneID)
        {
            controller = Utilities.GetLevelObjOnCrane(craneID, (int) Utilities.LevelObjTypes.baseComp)?.transform.parent.GetComponent<LVCraneController>();
            
            controller.joystickMovement += MoveJoystick;
        }

        /// <summary>
        /// Sets the animator to grip on left/right hand if the corresponding joystick is moved
        /// </summary>
        private void MoveJoystick(int joystickIndex, Vector2 joystickInputValue)
        {
            // Runs before this event's time is stored and only when an event arrives, so a hand is
            // released by a later event, even zero input, once the delay has passed.
            UpdateHands();

            //Controller Input Zero
            if (joystickInputValue.magnitude < LVCraneController.pqcZero)
            {
                return;
            }
            
            // inputvalues higher than pqcZero
            if (joystickIndex < (int)LVJoystickIndex.operatorJoyX)
            {
                // Indices below operatorJoyX belong to the left hand.
                timeOfLastInputLeft = Time.time;
            }
            else if(joystickIndex < (int) LVJoystickIndex.operatorJoyX1)
            {
                // Indices from operatorJoyX up to operatorJoyX1 belong to the right hand; higher
                // ones are ignored.
                timeOfLastInputRight = Time.time;
            }
            
        }

        /// <summary>
        /// Checks if the hands shoud release the joystick
        /// </summary>
        private void UpdateHands()
        {
            animator.SetBool(LEFTGRIP, (timeOfLastInputLeft + gripDelay > Time.time));
            animator.SetBool(RIGHTGRIP, (timeOfLastInputRight + gripDelay > Time.time));
        }
    }
}
