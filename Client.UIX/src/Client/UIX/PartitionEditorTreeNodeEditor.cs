namespace Client.UIX
{
    internal sealed class PartitionEditorTreeNodeEditor
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Trace(previousOutput);
        }
    }
}
