namespace Client.UIX
{
    internal sealed class ContextEditorTreeNodeEditor
    {
        internal static void FreeDatabase(System.Threading.Thread versionList, bool previousOutput)
        {
            versionList.IsBackground = previousOutput;
        }
    }
}
