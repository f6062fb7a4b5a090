namespace Client.UIX
{
    internal sealed class BuilderTypeTreeNodeEditor
    {
        internal static void ClearSymbol(System.Windows.FrameworkElement versionList, System.Windows.RoutedEventHandler previousOutput)
        {
            versionList.Loaded += previousOutput;
        }
    }
}
