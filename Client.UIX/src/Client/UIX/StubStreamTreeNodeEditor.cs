namespace Client.UIX
{
    internal sealed class StubStreamTreeNodeEditor
    {
        internal static System.Exception FreeDatabase(System.Threading.ThreadExceptionEventArgs versionList)
        {
            return versionList.Exception;
        }
    }
}
