namespace GalraTix
{
    /// <summary>
    /// What a joystick button does. Stored as an int in PlayerPrefs and in the server's crane
    /// controls; 0, never saved, is no action.
    /// </summary>
    public enum VRButtonActions
    {
        NONE = 0,
        RELEASE_LOAD,
        CAB_TILT_UP,
        CAB_TILT_DOWN,
        HORN,
        EJECTION_SEAT,
        TELESCOPE_OUT,
        TELESCOPE_IN,
        TOGGLE_VERTICAL_ALT,
        TOGGLE_HORIZONTAL_ALT
    }
}
