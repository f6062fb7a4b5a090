namespace Client.UIX
{
    internal sealed class MenuLayoutClientScope
    {
        internal static void FreeDatabase(System.Diagnostics.Process versionList, System.Diagnostics.ProcessStartInfo previousOutput)
        {
            versionList.StartInfo = previousOutput;
        }
    }
}
