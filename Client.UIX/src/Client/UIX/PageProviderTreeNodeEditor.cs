namespace Client.UIX
{
    internal sealed class PageProviderTreeNodeEditor
    {
        internal static System.Windows.Media.Imaging.BitmapImage FreeDatabase()
        {
            return new System.Windows.Media.Imaging.BitmapImage();
        }
    }
}
