namespace Model
{
    internal sealed class NodeSerializerFunctionType
    {
        /// <summary>
        /// Decimal division; a zero divisor throws DivideByZeroException.
        /// </summary>
        internal static decimal FreeComponent(decimal left, decimal right)
        {
            return left / right;
        }
    }
}
