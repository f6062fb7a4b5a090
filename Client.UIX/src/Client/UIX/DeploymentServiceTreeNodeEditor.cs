namespace Client.UIX
{
    internal sealed class DeploymentServiceTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Window versionList)
        {
            versionList.Show();
        }
    }
}
