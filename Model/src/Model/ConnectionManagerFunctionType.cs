namespace Model
{
    internal sealed class ConnectionManagerFunctionType
    {
        /// <summary>
        /// Equality of two instruments.
        /// </summary>
        internal static bool FreeComponent(Instrument left, Instrument right)
        {
            return left == right;
        }
    }
}
