namespace Client.UIX
{
    internal sealed class ImageEditorClientScope
    {
        internal static string FreeDatabase()
        {
            return GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceReports_Content;
        }
    }
}
