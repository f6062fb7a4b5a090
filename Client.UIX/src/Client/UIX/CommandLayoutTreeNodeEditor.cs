namespace Client.UIX
{
    internal sealed class CommandLayoutTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, string previousOutput, string logDisposed)
        {
            return string.Concat(versionList, previousOutput, logDisposed);
        }
    }
}
