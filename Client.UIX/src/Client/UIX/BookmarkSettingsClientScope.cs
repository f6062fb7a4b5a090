namespace Client.UIX
{
    internal sealed class BookmarkSettingsClientScope
    {
        internal static void FreeDatabase(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
