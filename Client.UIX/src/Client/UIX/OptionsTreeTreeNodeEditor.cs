namespace Client.UIX
{
    internal sealed class OptionsTreeTreeNodeEditor
    {
        internal static void ClearSymbol(System.Windows.Window versionList, string previousOutput)
        {
            versionList.Title = previousOutput;
        }
    }
}
