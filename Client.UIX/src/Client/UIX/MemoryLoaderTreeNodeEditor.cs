namespace Client.UIX
{
    internal sealed class MemoryLoaderTreeNodeEditor
    {
        internal static System.Windows.Media.Matrix FreeDatabase(System.Windows.Media.CompositionTarget versionList)
        {
            return versionList.TransformToDevice;
        }
    }
}
