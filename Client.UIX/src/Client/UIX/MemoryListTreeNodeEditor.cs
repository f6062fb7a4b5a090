namespace Client.UIX
{
    internal sealed class MemoryListTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, ref System.Version previousOutput)
        {
            return System.Version.TryParse(versionList, out previousOutput);
        }
    }
}
