namespace Client.UIX
{
    internal sealed class PackageSerializerTreeNodeEditor
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, System.Exception logDisposed)
        {
            versionList.ErrorException(previousOutput, logDisposed);
        }
    }
}
