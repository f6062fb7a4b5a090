namespace Client.UIX
{
    internal sealed class GroupTreeTreeNodeEditor
    {
        internal static void FreeDatabase(System.Threading.ThreadExceptionEventHandler versionList)
        {
            System.Windows.Forms.Application.ThreadException += versionList;
        }
    }
}
