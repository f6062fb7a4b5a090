namespace Client.UIX
{
    internal sealed class WindowStackClientScope
    {
        internal static void FreeDatabase(System.Diagnostics.Process versionList, System.EventHandler previousOutput)
        {
            versionList.Exited += previousOutput;
        }
    }
}
