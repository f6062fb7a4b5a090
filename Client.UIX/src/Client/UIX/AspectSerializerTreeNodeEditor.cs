namespace Client.UIX
{
    internal sealed class AspectSerializerTreeNodeEditor
    {
        internal static decimal FreeDatabase(string versionList)
        {
            return decimal.Parse(versionList);
        }
    }
}
