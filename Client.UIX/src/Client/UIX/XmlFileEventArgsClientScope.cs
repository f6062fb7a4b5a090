namespace Client.UIX
{
    internal sealed class XmlFileEventArgsClientScope
    {
        internal static System.Array FreeDatabase(System.Type versionList)
        {
            return System.Enum.GetValues(versionList);
        }
    }
}
