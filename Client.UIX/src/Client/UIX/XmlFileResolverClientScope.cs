namespace Client.UIX
{
    internal sealed class XmlFileResolverClientScope
    {
        internal static bool FreeDatabase(System.Collections.IEnumerator versionList)
        {
            return versionList.MoveNext();
        }
    }
}
