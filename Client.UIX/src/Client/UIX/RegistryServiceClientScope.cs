namespace Client.UIX
{
    internal sealed class RegistryServiceClientScope
    {
        internal static void FreeDatabase(System.ComponentModel.BackgroundWorker versionList)
        {
            versionList.RunWorkerAsync();
        }
    }
}
