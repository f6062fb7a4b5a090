namespace Client.UIX
{
    internal sealed class NetworkInfoClientScope
    {
        internal static string FreeDatabase()
        {
            return GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceTestingReports_Content;
        }
    }
}
