namespace Client.UIX
{
    internal sealed class PcitureEditorClientScope
    {
        internal static int FreeDatabase(System.Net.DownloadProgressChangedEventArgs versionList)
        {
            return versionList.ProgressPercentage;
        }
    }
}
