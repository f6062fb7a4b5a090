namespace Client.DataLayer
{
    using System.Xml;
    using System.Xml.Serialization;

    internal sealed class NodeDesignerTreeNodeEditor
    {
        internal static object FreeDatabase(XmlSerializer versionList, XmlReader previousOutput)
        {
            return versionList.Deserialize(previousOutput);
        }
    }
}
