namespace Client.UIX
{
    internal sealed class ActivityConverterClientScope
    {
        internal static string FreeDatabase()
        {
            return GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceProgramming_Content;
        }
    }
}
