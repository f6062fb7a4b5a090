namespace Client.UIX
{
    internal sealed class NodeAttributeClientScope
    {
        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            return versionList.Substring(previousOutput, logDisposed);
        }
    }
}
