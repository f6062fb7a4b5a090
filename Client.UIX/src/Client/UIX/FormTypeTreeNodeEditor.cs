namespace Client.UIX
{
    internal sealed class FormTypeTreeNodeEditor
    {
        internal static void FreeDatabase(System.Diagnostics.Process versionList)
        {
            versionList.Dispose();
        }
    }
}
