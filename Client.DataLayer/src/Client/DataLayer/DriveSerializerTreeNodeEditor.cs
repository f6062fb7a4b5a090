namespace Client.DataLayer
{
    using System.Windows.Threading;

    internal sealed class DriveSerializerTreeNodeEditor
    {
        internal static void FreeDatabase(DispatcherTimer versionList)
        {
            versionList.Stop();
        }
    }
}
