namespace Client.UIX
{
    internal sealed class TemplateStreamTreeNodeEditor
    {
        internal static bool FreeDatabase(ref bool? versionList)
        {
            return versionList.HasValue;
        }
    }
}
