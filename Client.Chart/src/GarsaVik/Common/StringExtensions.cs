namespace GarsaVik.Common
{
    internal static class StringExtensions
    {
        /// <summary>
        /// True for a null or empty string.
        /// </summary>
        internal static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
