namespace Client.Contracts {
    internal sealed class DockingPaneManager {
        internal static bool FreeDatabase(ref GarsaVik.Client.Contracts.Settings.Models.GridSortInfo? versionList)
        {
            return versionList.HasValue;
        }
    }
}
