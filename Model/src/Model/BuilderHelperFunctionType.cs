namespace Model
{
    internal sealed class BuilderHelperFunctionType
    {
        /// <summary>
        /// Decimal inequality.
        /// </summary>
        internal static bool FreeComponent(decimal left, decimal right)
        {
            return left != right;
        }
    }
}
