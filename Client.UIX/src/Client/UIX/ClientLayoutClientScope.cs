namespace Client.UIX
{
    internal sealed class ClientLayoutClientScope
    {
        internal static string FreeDatabase()
        {
            return GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceAnalyse_Content;
        }
    }
}
