namespace Client.UIX
{
    internal sealed class TemplateEditorTreeNodeEditor
    {
        internal static void ClearSymbol(System.Windows.Window versionList, bool previousOutput)
        {
            versionList.Topmost = previousOutput;
        }
    }
}
