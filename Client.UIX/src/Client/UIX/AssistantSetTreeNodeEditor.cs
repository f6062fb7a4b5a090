namespace Client.UIX
{
    internal sealed class AssistantSetTreeNodeEditor
    {
        internal static string FreeDatabase(Client.ProgramSettings.IProgramSettings versionList)
        {
            return versionList.HomeFolderName;
        }
    }
}
