namespace GalraTix
{
    /// <summary>
    /// The crane motion a joystick axis drives. Stored as an int in PlayerPrefs and in the server's
    /// crane controls; 0, never saved, is no action.
    /// </summary>
    public enum VRJoystickActions
    {
        NONE = 0,
        HOIST,
        CAB_SWING,
        BOOM,
        JIB1,
        JIB2,
        DRIVE_ACCELERATE,
        DRIVE_TURN,
        TELESCOPE
    }
}
