namespace Client.UIX
{
    internal sealed class EmulatorSetTreeNodeEditor
    {
        internal static System.Net.HttpStatusCode FreeDatabase(System.Net.HttpWebResponse versionList)
        {
            return versionList.StatusCode;
        }
    }
}
