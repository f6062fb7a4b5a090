namespace Client.UIX
{
    internal sealed class EmulatorManagerTreeNodeEditor
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, System.Exception logDisposed)
        {
            versionList.WarnException(previousOutput, logDisposed);
        }
    }
}
