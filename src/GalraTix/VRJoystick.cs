namespace GalraTix
{
    /// <summary>
    /// A physical joystick of the cab controller. The number is the one the labels show ("J1" is
    /// JOYSTICK_1) and is stored as an int in PlayerPrefs and in the server's crane controls, where
    /// a never-saved value reads 0, unassigned.
    /// </summary>
    public enum VRJoystick
    {
        NONE = 0,
        JOYSTICK_1 = 1,
        JOYSTICK_2 = 2,
        JOYSTICK_3 = 3,
        JOYSTICK_4 = 4,
        JOYSTICK_5 = 5,
        JOYSTICK_6 = 6
    }
}
