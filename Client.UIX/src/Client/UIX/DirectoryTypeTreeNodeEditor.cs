namespace Client.UIX
{
    internal sealed class DirectoryTypeTreeNodeEditor
    {
        internal static System.Exception FreeDatabase(System.Windows.Threading.DispatcherUnhandledExceptionEventArgs versionList)
        {
            return versionList.Exception;
        }
    }
}
