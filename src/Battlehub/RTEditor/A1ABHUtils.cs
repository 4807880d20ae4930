namespace Battlehub.RTEditor
{
    /// <summary>
    /// Values shared by the editor tools of the scene.
    /// </summary>
    public static class A1ABHUtils
    {
        /// <summary>
        /// The step by which the increment buttons and handles move a value, read from the
        /// "IncrementValue" pref when a scene starts (5 by default).
        /// </summary>
        public static float IncrementValue = 5f;
    }
}
