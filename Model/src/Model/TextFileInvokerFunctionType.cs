namespace Model
{
    internal sealed class TextFileInvokerFunctionType
    {
        /// <summary>
        /// Implicit conversion of an int to decimal.
        /// </summary>
        internal static decimal FreeComponent(int value)
        {
            return value;
        }
    }
}
