namespace Model
{
    internal sealed class EditorDictionaryFunctionType
    {
        /// <summary>
        /// Decimal addition.
        /// </summary>
        internal static decimal FreeComponent(decimal left, decimal right)
        {
            return left + right;
        }
    }
}
