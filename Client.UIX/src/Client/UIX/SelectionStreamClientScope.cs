namespace Client.UIX
{
    internal sealed class SelectionStreamClientScope
    {
        internal static int FreeDatabase(System.Diagnostics.Process versionList)
        {
            return versionList.ExitCode;
        }
    }
}
