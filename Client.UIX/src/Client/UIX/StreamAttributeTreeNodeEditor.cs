namespace Client.UIX
{
    internal sealed class StreamAttributeTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList)
        {
            return NLog.GlobalDiagnosticsContext.Get(versionList);
        }
    }
}
