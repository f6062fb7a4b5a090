namespace Client.UIX
{
    internal sealed class PartitionEventArgsTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Media.Imaging.BitmapImage versionList)
        {
            versionList.BeginInit();
        }
    }
}
