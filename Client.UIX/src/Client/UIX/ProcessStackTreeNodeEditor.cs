namespace Client.UIX
{
    internal sealed class ProcessStackTreeNodeEditor
    {
        internal static bool FreeDatabase(System.Version versionList, System.Version previousOutput)
        {
            return versionList > previousOutput;
        }
    }
}
