namespace Client.UIX
{
    internal sealed class PaneQueueTreeNodeEditor
    {
        internal static void FreeDatabase(System.AppDomain versionList, System.UnhandledExceptionEventHandler previousOutput)
        {
            versionList.UnhandledException += previousOutput;
        }
    }
}
