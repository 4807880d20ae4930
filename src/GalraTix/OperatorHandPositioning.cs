/*
 * Makes an operator's left and right hand targets follow crane joysticks. Initialize must run
 * first with the cab object. It finds six joysticks by name, swaps each for a tracking point near
 * its tip, picks the current sticks from the two slots, and subscribes to the crane controller's
 * joystick-change event. Update then copies each chosen stick's pose onto its hand target every
 * frame, and the event handler picks new sticks whenever the active slots change.
 */
using UnityEngine;

namespace GalraTix{
    public class OperatorHandPositioning : MonoBehaviour{
        public GameObject operatorHat;
        [SerializeField] private Transform rightHandTarget;
        [SerializeField] private Transform leftHandTarget;
        public VRJoystickSlot rightSlot = VRJoystickSlot.Right1;
        public VRJoystickSlot leftSlot = VRJoystickSlot.Right1;
        [SerializeField] private Transform[] joysticks = new Transform[6]; // 6 joysticks, index 0-2 left joysticks, index 3-5 right joysticks
        private Transform currentRightStick = null;
        private Transform currentLeftStick = null;

        public void Initialize(GameObject cabObject){
            //find joysticks and start tracking the active joysticks
            FindJoysticks(cabObject);
            AddJoystickChildren();
            // A slot's number minus one is its array index, so a slot whose value is 4 selects
            // joysticks[3], the tracking point for RJoy1.
            if(rightSlot != VRJoystickSlot.None) currentRightStick = joysticks[(int)rightSlot - 1];
            else{
                currentRightStick= null;
            } 
            if(leftSlot != VRJoystickSlot.None) currentLeftStick = joysticks[(int)leftSlot - 1];
            else{
                currentLeftStick = null;
            } 
            LVCraneController.activeJoystickChanged += ActiveJoystickChanged;
        }

        private void OnDisable(){
            LVCraneController.activeJoystickChanged -= ActiveJoystickChanged;
        }

        private void Update(){
            // Skips all work until the first array entry holds a transform, which Initialize
            // provides by filling the array.
            if(joysticks[0] == null) return;
            if(currentRightStick != null && rightSlot != VRJoystickSlot.None){
                rightHandTarget.position = currentRightStick.position;
                rightHandTarget.rotation = currentRightStick.rotation;
            }

            if(currentLeftStick != null && leftSlot != VRJoystickSlot.None){
                leftHandTarget.position = currentLeftStick.position;
                leftHandTarget.rotation = currentLeftStick.rotation;
            }
        }

        

        //this adds an empty game object to the end of the joystick so we have a gameobject in the grip
        //(this keeps the hand as close to the joystick as possible)
        private void AddJoystickChildren(){
            for(int i = 0; i < joysticks.Length; i++){
                GameObject child = new GameObject("Tracking Point");
                // After this loop each entry is the new child, not the stick itself. Hands
                // therefore follow a point 0.06 units along the stick's local Y axis.
                child.transform.SetParent(joysticks[i].transform);
                child.transform.localPosition = new Vector3(0f, 0.06f, 0f);
                joysticks[i] = child.transform;
            }
        }
        //find joysticks and store in array
        private void FindJoysticks(GameObject cabObject){
            // Passing true includes inactive children. If two transforms share a name, the later
            // one found overwrites the earlier.
            Transform[] transforms = cabObject.GetComponentsInChildren<Transform>(true);
            foreach(Transform tran in transforms){
                if(tran.name == "LJoy1") joysticks[0] = tran;
                else if(tran.name == "LJoy2") joysticks[1] = tran;
                else if(tran.name == "LJoy3") joysticks[2] = tran;
                else if(tran.name == "RJoy1") joysticks[3] = tran;
                else if(tran.name == "RJoy2") joysticks[4] = tran;
                else if(tran.name == "RJoy3") joysticks[5] = tran;
            }
        }

        /// <summary>
        /// The parameters shadow the fields, so the fields are set through this. A slot of None
        /// clears that stick, and Update then stops moving that hand.
        /// </summary>
        private void ActiveJoystickChanged(VRJoystickSlot leftSlot, VRJoystickSlot rightSlot){
            this.leftSlot = leftSlot;
            this.rightSlot = rightSlot;
            if(leftSlot == VRJoystickSlot.None) currentLeftStick = null;
            else currentLeftStick = joysticks[((int)leftSlot) - 1];
            if(rightSlot == VRJoystickSlot.None) currentRightStick = null;
            else currentRightStick = joysticks[((int)rightSlot) - 1];
        }
    }
}
