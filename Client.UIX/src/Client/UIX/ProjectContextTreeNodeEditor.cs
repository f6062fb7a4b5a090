namespace Client.UIX
{
    internal sealed class ProjectContextTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Threading.Dispatcher versionList, System.Action previousOutput)
        {
            versionList.Invoke(previousOutput);
        }
    }
}
