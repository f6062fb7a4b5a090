namespace Client.UIX
{
    internal sealed class PathTypeClientScope
    {
        internal static string FreeDatabase()
        {
            return GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceTrade_Content;
        }
    }
}
