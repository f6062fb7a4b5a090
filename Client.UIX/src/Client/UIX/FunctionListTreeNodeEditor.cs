namespace Client.UIX
{
    internal sealed class FunctionListTreeNodeEditor
    {
        internal static bool? FreeDatabase(System.Windows.Window versionList)
        {
            return versionList.ShowDialog();
        }
    }
}
