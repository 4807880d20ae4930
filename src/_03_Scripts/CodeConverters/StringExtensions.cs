namespace _03_Scripts.CodeConverters
{
    /// <summary>
    /// String helpers of the code converted from the plan files' original language.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The first aLength characters of aText (all of it when shorter), as Utils.Left.
        /// </summary>
        public static string Left(string aText, int aLength)
        {
            return Utils.Left(aText, aLength);
        }
    }
}
