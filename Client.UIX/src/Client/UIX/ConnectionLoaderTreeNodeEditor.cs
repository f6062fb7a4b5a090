namespace Client.UIX
{
    internal sealed class ConnectionLoaderTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList)
        {
            return string.IsNullOrEmpty(versionList);
        }
    }
}
