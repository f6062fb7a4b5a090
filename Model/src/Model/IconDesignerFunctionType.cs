namespace Model
{
    internal sealed class IconDesignerFunctionType
    {
        /// <summary>
        /// Decimal multiplication.
        /// </summary>
        internal static decimal FreeComponent(decimal left, decimal right)
        {
            return left * right;
        }
    }
}
