namespace Model
{
    internal sealed class DomainStreamFunctionType
    {
        /// <summary>
        /// TimeSpan greater-than.
        /// </summary>
        internal static bool FreeComponent(System.TimeSpan left, System.TimeSpan right)
        {
            return left > right;
        }
    }
}
