namespace Client.UIX
{
    internal sealed class StubLoaderTreeNodeEditor
    {
        internal static bool FreeDatabase(System.Windows.Freezable versionList)
        {
            return versionList.CanFreeze;
        }
    }
}
