namespace Client.UIX
{
    internal sealed class AddinEventArgsTreeNodeEditor
    {
        internal static void FreeDatabase(System.Net.WebRequest versionList, string previousOutput)
        {
            versionList.Method = previousOutput;
        }
    }
}
