namespace Model
{
    internal sealed class OutlineEventArgsFunctionType
    {
        /// <summary>
        /// Implicit conversion of a long to decimal.
        /// </summary>
        internal static decimal FreeComponent(long value)
        {
            return value;
        }
    }
}
