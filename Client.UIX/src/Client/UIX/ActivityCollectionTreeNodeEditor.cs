namespace Client.UIX
{
    internal sealed class ActivityCollectionTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Controls.ContentControl versionList, object previousOutput)
        {
            versionList.Content = previousOutput;
        }
    }
}
