namespace Model
{
    internal sealed class StubSerializerFunctionType
    {
        /// <summary>
        /// Decimal less-than.
        /// </summary>
        internal static bool FreeComponent(decimal left, decimal right)
        {
            return left < right;
        }
    }
}
