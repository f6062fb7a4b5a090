namespace Client.UIX
{
    internal sealed class AspectLoaderTreeNodeEditor
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Warn(previousOutput);
        }
    }
}
