namespace GalraTix
{
    /// <summary>
    /// A joystick position on the cab's arm rests: 1 to 3 on the left from inside out, 4 to 6 on
    /// the right, 0 when empty. Slots below Right1 are the left hand, slot % 3 gives the place on
    /// its side, and slot - 1 indexes a crane's six joysticks (Left1 to Left3, then Right1 to
    /// Right3). None is NONE under the name the hand positioning uses.
    /// </summary>
    public enum VRJoystickSlot
    {
        NONE = 0,
        None = NONE,
        Left1 = 1,
        Left2 = 2,
        Left3 = 3,
        Right1 = 4,
        Right2 = 5,
        Right3 = 6
    }
}
