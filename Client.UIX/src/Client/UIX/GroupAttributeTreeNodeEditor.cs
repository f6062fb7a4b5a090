namespace Client.UIX
{
    internal sealed class GroupAttributeTreeNodeEditor
    {
        internal static string FreeDatabase(System.Environment.SpecialFolder versionList)
        {
            return System.Environment.GetFolderPath(versionList);
        }
    }
}
