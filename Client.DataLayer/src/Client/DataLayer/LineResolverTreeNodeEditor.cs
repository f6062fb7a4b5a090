namespace Client.DataLayer
{
    using System;
    using System.Windows.Threading;

    internal sealed class LineResolverTreeNodeEditor
    {
        internal static void FreeDatabase(DispatcherTimer versionList, TimeSpan previousOutput)
        {
            versionList.Interval = previousOutput;
        }
    }
}
