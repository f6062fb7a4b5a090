namespace Client.UIX
{
    internal sealed class ClientFactoryTreeNodeEditor
    {
        internal static double ClearSymbol(System.Windows.FrameworkElement versionList)
        {
            return versionList.Height;
        }
    }
}
