namespace Client.DataLayer
{
    using System.IO;
    using System.Xml.Serialization;

    internal sealed class NodeDictionaryTreeNodeEditor
    {
        internal static void FreeDatabase(XmlSerializer versionList, Stream previousOutput, object logDisposed)
        {
            versionList.Serialize(previousOutput, logDisposed);
        }
    }
}
