namespace Client.UIX
{
    internal sealed class ActivatorHelperTreeNodeEditor
    {
        internal static void ClearSymbol(System.Windows.Window versionList, double previousOutput)
        {
            versionList.Left = previousOutput;
        }
    }
}
