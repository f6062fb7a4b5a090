namespace Client.UIX
{
    internal sealed class PathLayoutClientScope
    {
        internal static long FreeDatabase(System.Net.DownloadProgressChangedEventArgs versionList)
        {
            return versionList.BytesReceived;
        }
    }
}
