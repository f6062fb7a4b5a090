namespace Client.UIX
{
    internal sealed class ResourceContextTreeNodeEditor
    {
        internal static void FreeDatabase(System.Net.WebResponse versionList)
        {
            versionList.Close();
        }
    }
}
