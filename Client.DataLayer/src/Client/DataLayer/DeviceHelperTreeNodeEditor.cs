namespace Client.DataLayer
{
    using System;
    using System.Windows.Threading;

    internal sealed class DeviceHelperTreeNodeEditor
    {
        internal static void FreeDatabase(DispatcherTimer versionList, EventHandler previousOutput)
        {
            versionList.Tick += previousOutput;
        }
    }
}
