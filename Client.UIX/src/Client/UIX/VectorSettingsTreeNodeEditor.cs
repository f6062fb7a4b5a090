namespace Client.UIX
{
    internal sealed class VectorSettingsTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, string previousOutput, string logDisposed, string @lock)
        {
            return string.Concat(versionList, previousOutput, logDisposed, @lock);
        }
    }
}
