namespace Client.DataLayer
{
    using System.IO;
    using System.Xml;

    internal sealed class SolutionTreeNodeEditor
    {
        internal static XmlReader FreeDatabase(Stream versionList)
        {
            return XmlReader.Create(versionList);
        }
    }
}
