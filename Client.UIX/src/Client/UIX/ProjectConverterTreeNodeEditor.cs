namespace Client.UIX
{
    internal sealed class ProjectConverterTreeNodeEditor
    {
        internal static System.Net.WebExceptionStatus FreeDatabase(System.Net.WebException versionList)
        {
            return versionList.Status;
        }
    }
}
