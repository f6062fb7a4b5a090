namespace Client.UIX
{
    internal sealed class ContextDesignerTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.Window previousOutput)
        {
            versionList.Owner = previousOutput;
        }
    }
}
