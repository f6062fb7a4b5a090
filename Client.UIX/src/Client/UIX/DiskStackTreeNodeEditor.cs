namespace Client.UIX
{
    internal sealed class DiskStackTreeNodeEditor
    {
        internal static double ClearSymbol(System.Windows.FrameworkElement versionList)
        {
            return versionList.Width;
        }
    }
}
