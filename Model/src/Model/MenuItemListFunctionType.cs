namespace Model
{
    internal sealed class MenuItemListFunctionType
    {
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        internal static readonly Instrument[] versionList;
    }
}
