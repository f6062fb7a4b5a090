namespace Client.DataLayer
{
    using System;
    using System.Xml.Serialization;

    internal sealed class OptionsStreamTreeNodeEditor
    {
        internal static XmlSerializer FreeDatabase(Type versionList)
        {
            return new XmlSerializer(versionList);
        }
    }
}
