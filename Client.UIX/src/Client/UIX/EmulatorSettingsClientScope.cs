namespace Client.UIX
{
    internal sealed class EmulatorSettingsClientScope
    {
        internal static void FreeDatabase(System.Windows.Application versionList, int previousOutput)
        {
            versionList.Shutdown(previousOutput);
        }
    }
}
