namespace GalraTix
{
    /// <summary>
    /// Bounds on the index of a crane's joystick list (three left slots, then three right) that
    /// the operator's animation reads: below operatorJoyX the left hand, below operatorJoyX1 the
    /// right.
    /// </summary>
    public enum LVJoystickIndex
    {
        operatorJoyX = 3,
        operatorJoyX1 = 6
    }
}
