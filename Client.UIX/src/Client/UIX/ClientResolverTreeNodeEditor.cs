namespace Client.UIX
{
    internal sealed class ClientResolverTreeNodeEditor
    {
        internal static System.Windows.Window FreeDatabase(System.Windows.DependencyObject versionList)
        {
            return System.Windows.Window.GetWindow(versionList);
        }
    }
}
