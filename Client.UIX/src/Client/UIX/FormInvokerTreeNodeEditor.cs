namespace Client.UIX
{
    internal sealed class FormInvokerTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, object previousOutput)
        {
            return string.Format(versionList, previousOutput);
        }
    }
}
