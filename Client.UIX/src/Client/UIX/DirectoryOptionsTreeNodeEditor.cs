namespace Client.UIX
{
    internal sealed class DirectoryOptionsTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Media.Imaging.BitmapImage versionList, System.IO.Stream previousOutput)
        {
            versionList.StreamSource = previousOutput;
        }
    }
}
