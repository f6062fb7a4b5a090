namespace Client.UIX
{
    internal sealed class MenuManagerTreeNodeEditor
    {
        internal static string FreeDatabase(System.Exception versionList)
        {
            return versionList.Message;
        }
    }
}
