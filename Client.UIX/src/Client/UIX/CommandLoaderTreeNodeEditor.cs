namespace Client.UIX
{
    internal sealed class CommandLoaderTreeNodeEditor
    {
        internal static void FreeDatabase(System.Threading.Thread versionList, System.Threading.ThreadPriority previousOutput)
        {
            versionList.Priority = previousOutput;
        }
    }
}
