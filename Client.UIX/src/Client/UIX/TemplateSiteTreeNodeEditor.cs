namespace Client.UIX
{
    internal sealed class TemplateSiteTreeNodeEditor
    {
        internal static object FreeDatabase(System.Xml.Serialization.XmlSerializer versionList, System.IO.Stream previousOutput)
        {
            return versionList.Deserialize(previousOutput);
        }
    }
}
