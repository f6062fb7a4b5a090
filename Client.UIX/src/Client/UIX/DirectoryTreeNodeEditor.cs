namespace Client.UIX
{
    internal sealed class DirectoryTreeNodeEditor
    {
        internal static double FreeDatabase(ref System.Windows.Media.Matrix versionList)
        {
            return versionList.M22;
        }
    }
}
