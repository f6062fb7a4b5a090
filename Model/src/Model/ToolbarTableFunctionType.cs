namespace Model
{
    internal sealed class ToolbarTableFunctionType
    {
        /// <summary>
        /// String inequality by value.
        /// </summary>
        internal static bool FreeComponent(string left, string right)
        {
            return left != right;
        }
    }
}
