namespace Client.UIX
{
    internal sealed class AspectOptionsTreeNodeEditor
    {
        internal static void ClearSymbol(System.Windows.FrameworkElement versionList, object previousOutput)
        {
            versionList.DataContext = previousOutput;
        }
    }
}
