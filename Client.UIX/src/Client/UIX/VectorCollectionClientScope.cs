namespace Client.UIX
{
    internal sealed class VectorCollectionClientScope
    {
        internal static long FreeDatabase(System.Net.DownloadProgressChangedEventArgs versionList)
        {
            return versionList.TotalBytesToReceive;
        }
    }
}
