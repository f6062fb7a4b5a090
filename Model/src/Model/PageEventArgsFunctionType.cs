namespace Model
{
    internal sealed class PageEventArgsFunctionType
    {
        /// <summary>
        /// Decimal greater-than.
        /// </summary>
        internal static bool FreeComponent(decimal left, decimal right)
        {
            return left > right;
        }
    }
}
