namespace Client.UIX
{
    internal sealed class ResourceDictionaryClientScope
    {
        internal static void FreeDatabase(System.Collections.Generic.List<Client.Contracts.XmlFileConverter> versionList, Client.Contracts.XmlFileConverter previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
