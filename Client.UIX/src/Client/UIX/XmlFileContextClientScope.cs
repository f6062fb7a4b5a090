namespace Client.UIX
{
    internal sealed class XmlFileContextClientScope
    {
        internal static string FreeDatabase(Client.ProgramSettings.IProgramSettings versionList)
        {
            return versionList.UpdateUrl;
        }
    }
}
