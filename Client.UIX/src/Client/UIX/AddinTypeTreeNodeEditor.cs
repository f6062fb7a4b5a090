namespace Client.UIX
{
    internal sealed class AddinTypeTreeNodeEditor
    {
        internal static void FreeDatabase(System.Net.HttpWebRequest versionList, bool previousOutput)
        {
            versionList.KeepAlive = previousOutput;
        }
    }
}
