namespace Client.DataLayer
{
    using System.Windows.Threading;

    internal sealed class FunctionEventArgsTreeNodeEditor
    {
        internal static void FreeDatabase(DispatcherTimer versionList)
        {
            versionList.Start();
        }
    }
}
