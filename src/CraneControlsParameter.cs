/*
 * Serializable crane control profile: make, model and crane ID, the joystick mapping, telescoping
 * type, and speed, acceleration and alarm settings with numeric defaults. The parameterless
 * constructor leaves joysticks null. The constructor that takes a MyCraneParameter fills the six
 * joysticks and copies the crane's identity from its description and id.
 */
using System;
using GalraTix;

[Serializable]
public class CraneControlsParameter : AbstractParameter {
	public string make;

	public string model;

	public LVCraneController.Joystick[] joysticks;

	public bool cabFreeSwing;

	public TelescopingType telescopingType;

	public string errorStr;

	public bool mapError;

	public string craneID;

	public int numberLeftJoysticks = 1;

	public int numberRightJoysticks = 1;

	public float hoistSpeedUp = 5.0f;

	public float hoistSpeedDown = 5.0f;

	public float boomSpeedUp = 1.0f;

	public float boomSpeedDown = 1.0f;

	public float telescopeOutSpeed = 1.0f;

	public float telescopeInSpeed = 1.0f;

	public float cabSwingSpeed = 5.0f;

	public float cabSwingAccel = 2.0f;

	public float cabGlideAngle = 1.0f;

	public float jibSpeedUp = 0.8f;

	public float jibSpeedDown = 0.67f;

    public float maxDriveSpeed = 3.0f;

    public float maxRotationSpeed = 1.0f;

    public bool cabSwingAlarm = true;

    public CraneControlsParameter() {
    }

    /// <summary>
    /// Reads crane.description and crane.id, so a crane with a null description throws a
    /// NullReferenceException. All speed and alarm fields keep their defaults.
    /// </summary>
    public CraneControlsParameter(MyCraneParameter crane) {
        InitializeJoysticks();
        make = crane.description.make;
        model = crane.description.model;
        craneID = crane.id;
    }

    public void InitializeJoysticks() {
        // Replaces any existing array with six new joysticks in the fixed order Left1, Left2,
        // Left3, Right1, Right2, Right3, whatever numberLeftJoysticks and numberRightJoysticks
        // hold.
        joysticks = new LVCraneController.Joystick[] {
            new LVCraneController.Joystick( VRJoystickSlot.Left1 ),
            new LVCraneController.Joystick( VRJoystickSlot.Left2 ),
            new LVCraneController.Joystick( VRJoystickSlot.Left3 ),
            new LVCraneController.Joystick( VRJoystickSlot.Right1 ),
            new LVCraneController.Joystick( VRJoystickSlot.Right2 ),
            new LVCraneController.Joystick( VRJoystickSlot.Right3 ),
        };
    }
}
