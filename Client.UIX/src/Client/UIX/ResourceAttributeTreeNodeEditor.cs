namespace Client.UIX
{
    internal sealed class ResourceAttributeTreeNodeEditor
    {
        internal static System.Windows.PresentationSource FreeDatabase(System.Windows.Media.Visual versionList)
        {
            return System.Windows.PresentationSource.FromVisual(versionList);
        }
    }
}
