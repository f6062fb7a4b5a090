namespace Client.UIX
{
    internal sealed class ProcessInfoTreeNodeEditor
    {
        internal static bool FreeDatabase(object versionList)
        {
            return versionList == null;
        }
    }
}
