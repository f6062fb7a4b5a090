namespace Client.UIX
{
    internal sealed class ViewStreamTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Media.Imaging.BitmapImage versionList, System.Windows.Media.Imaging.BitmapCacheOption previousOutput)
        {
            versionList.CacheOption = previousOutput;
        }
    }
}
