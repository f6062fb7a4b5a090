namespace Client.UIX
{
    internal sealed class PathContextTreeNodeEditor
    {
        internal static System.Windows.Media.CompositionTarget FreeDatabase(System.Windows.PresentationSource versionList)
        {
            return versionList.CompositionTarget;
        }
    }
}
