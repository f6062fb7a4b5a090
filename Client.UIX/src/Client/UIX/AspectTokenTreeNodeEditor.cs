namespace Client.UIX
{
    internal sealed class AspectTokenTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList)
        {
            return System.IO.Path.GetDirectoryName(versionList);
        }
    }
}
