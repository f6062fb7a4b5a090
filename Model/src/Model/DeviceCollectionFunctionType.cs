namespace Model
{
    internal sealed class DeviceCollectionFunctionType
    {
        /// <summary>
        /// Decimal equality.
        /// </summary>
        internal static bool FreeComponent(decimal left, decimal right)
        {
            return left == right;
        }
    }
}
