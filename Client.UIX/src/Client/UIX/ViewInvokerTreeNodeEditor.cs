namespace Client.UIX
{
    internal sealed class ViewInvokerTreeNodeEditor
    {
        internal static void FreeDatabase(System.Net.WebClient versionList, System.Uri previousOutput, string logDisposed, object @lock)
        {
            versionList.DownloadFileAsync(previousOutput, logDisposed, @lock);
        }
    }
}
