namespace Model
{
    internal sealed class SelectionResolverFunctionType
    {
        /// <summary>
        /// TimeSpan less-than.
        /// </summary>
        internal static bool FreeComponent(System.TimeSpan left, System.TimeSpan right)
        {
            return left < right;
        }
    }
}
