namespace _03_Scripts.CodeConverters
{
    /// <summary>
    /// String helpers for code converted from Visual Basic.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// VB Left$: the first length characters, or the whole string when it is shorter.
        /// </summary>
        public static string Left(this string str, int length)
        {
            if (string.IsNullOrEmpty(str) || length <= 0)
                return "";

            return str.Length <= length ? str : str.Substring(0, length);
        }
    }
}
