namespace Client.UIX
{
    internal sealed class SymbolProviderTreeNodeEditor
    {
        internal static void FreeDatabase(System.Xml.Serialization.XmlSerializer versionList, System.IO.Stream previousOutput, object logDisposed)
        {
            versionList.Serialize(previousOutput, logDisposed);
        }
    }
}
