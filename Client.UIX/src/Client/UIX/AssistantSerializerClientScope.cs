namespace Client.UIX
{
    internal sealed class AssistantSerializerClientScope
    {
        internal static string FreeDatabase()
        {
            return GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceTestingStrategy_Content;
        }
    }
}
