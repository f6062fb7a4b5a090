namespace Client.UIX
{
    internal sealed class FormQueueTreeNodeEditor
    {
        internal static string FreeDatabase(System.Exception versionList)
        {
            return versionList.Message;
        }
    }
}
