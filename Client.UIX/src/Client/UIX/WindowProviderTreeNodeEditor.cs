namespace Client.UIX
{
    internal sealed class WindowProviderTreeNodeEditor
    {
        internal static System.Uri FreeDatabase(string versionList)
        {
            return new System.Uri(versionList);
        }
    }
}
