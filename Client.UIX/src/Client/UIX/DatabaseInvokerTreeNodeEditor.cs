namespace Client.UIX
{
    internal sealed class DatabaseInvokerTreeNodeEditor
    {
        internal static void FreeDatabase(System.Collections.ObjectModel.Collection<GarsaVik.Client.LayoutControls.MenuTree> versionList, GarsaVik.Client.LayoutControls.MenuTree previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
