namespace Client.UIX
{
    internal sealed class DriveProviderTreeNodeEditor
    {
        internal static System.Collections.ObjectModel.ObservableCollection<GarsaVik.Client.LayoutControls.MenuTree> FreeDatabase()
        {
            return new System.Collections.ObjectModel.ObservableCollection<GarsaVik.Client.LayoutControls.MenuTree>();
        }
    }
}
