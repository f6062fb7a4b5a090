namespace Model
{
    internal sealed class PageStackFunctionType
    {
        /// <summary>
        /// Explicit conversion of a double to decimal; NaN, infinity and out-of-range values throw OverflowException.
        /// </summary>
        internal static decimal FreeComponent(double value)
        {
            return (decimal)value;
        }
    }
}
