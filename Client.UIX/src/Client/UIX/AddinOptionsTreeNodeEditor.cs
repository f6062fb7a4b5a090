namespace Client.UIX
{
    internal sealed class AddinOptionsTreeNodeEditor
    {
        internal static System.Xml.Serialization.XmlSerializer FreeDatabase(System.Type versionList)
        {
            return new System.Xml.Serialization.XmlSerializer(versionList);
        }
    }
}
