namespace Client.UIX
{
    internal sealed class WindowScopeTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
        {
            versionList.Height = previousOutput;
        }
    }
}
