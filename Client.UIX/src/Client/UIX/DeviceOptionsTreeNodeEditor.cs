namespace Client.UIX
{
    internal sealed class DeviceOptionsTreeNodeEditor
    {
        internal static bool FreeDatabase(System.Windows.Threading.Dispatcher versionList)
        {
            return versionList.HasShutdownStarted;
        }
    }
}
