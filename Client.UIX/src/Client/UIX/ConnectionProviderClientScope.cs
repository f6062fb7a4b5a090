namespace Client.UIX
{
    internal sealed class ConnectionProviderClientScope
    {
        internal static void FreeDatabase(System.Net.WebClient versionList, System.ComponentModel.AsyncCompletedEventHandler previousOutput)
        {
            versionList.DownloadFileCompleted -= previousOutput;
        }
    }
}
