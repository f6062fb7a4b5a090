namespace Model
{
    internal sealed class FunctionHelperFunctionType
    {
        /// <summary>
        /// Decimal less-than-or-equal.
        /// </summary>
        internal static bool FreeComponent(decimal left, decimal right)
        {
            return left <= right;
        }
    }
}
