namespace Client.UIX
{
    internal sealed class PluginTreeClientScope
    {
        internal static void FreeDatabase(System.ComponentModel.BackgroundWorker versionList, bool previousOutput)
        {
            versionList.WorkerReportsProgress = previousOutput;
        }
    }
}
