namespace Client.UIX
{
    internal sealed class ControlDictionaryClientScope
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, string logDisposed)
        {
            versionList.Info(previousOutput, logDisposed);
        }
    }
}
