namespace Model
{
    internal sealed class ConnectionManagerFunctionType
    {
        /// <summary>
        /// Equality of two instruments.
        /// </summary>
        internal static bool FreeComponent(AddinManagerFunctionType left, AddinManagerFunctionType right)
        {
            return left == right;
        }
    }
}
