namespace Model
{
    internal sealed class DialogStackFunctionType
    {
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        internal static readonly byte[] versionList;
    }
}
