namespace Client.UIX
{
    internal sealed class ActivityOptionsTreeNodeEditor
    {
        internal static System.Net.WebRequest FreeDatabase(string versionList)
        {
            return System.Net.WebRequest.Create(versionList);
        }
    }
}
