namespace Client.UIX
{
    internal sealed class PackageEditorClientScope
    {
        internal static void FreeDatabase(System.Net.WebClient versionList, System.Net.DownloadProgressChangedEventHandler previousOutput)
        {
            versionList.DownloadProgressChanged += previousOutput;
        }
    }
}
