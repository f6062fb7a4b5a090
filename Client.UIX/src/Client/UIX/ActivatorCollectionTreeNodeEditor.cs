namespace Client.UIX
{
    internal sealed class ActivatorCollectionTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, params object[] previousOutput)
        {
            return string.Format(versionList, previousOutput);
        }
    }
}
