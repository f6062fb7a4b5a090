namespace Client.UIX
{
    internal sealed class StreamResolverTreeNodeEditor
    {
        internal static double FreeDatabase(ref System.Windows.Media.Matrix versionList)
        {
            return versionList.M11;
        }
    }
}
