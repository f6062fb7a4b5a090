namespace Client.UIX
{
    internal sealed class ConditionInvokerTreeNodeEditor
    {
        internal static System.Diagnostics.Process FreeDatabase(string versionList, string previousOutput)
        {
            return System.Diagnostics.Process.Start(versionList, previousOutput);
        }
    }
}
