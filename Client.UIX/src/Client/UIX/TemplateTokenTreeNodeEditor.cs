namespace Client.UIX
{
    internal sealed class TemplateTokenTreeNodeEditor
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Debug(previousOutput);
        }
    }
}
