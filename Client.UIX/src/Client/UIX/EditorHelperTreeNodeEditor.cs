namespace Client.UIX
{
    internal sealed class EditorHelperTreeNodeEditor
    {
        internal static string FreeDatabase(System.Globalization.CultureInfo versionList)
        {
            return versionList.Name;
        }
    }
}
