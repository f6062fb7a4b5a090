namespace Client.UIX
{
    internal sealed class VectorAttributeTreeNodeEditor
    {
        internal static void FreeDatabase(System.IDisposable versionList)
        {
            versionList.Dispose();
        }
    }
}
