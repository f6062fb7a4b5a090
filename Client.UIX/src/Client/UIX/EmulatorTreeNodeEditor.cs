namespace Client.UIX
{
    internal sealed class EmulatorTreeNodeEditor
    {
        internal static System.Net.WebResponse FreeDatabase(System.Net.WebRequest versionList)
        {
            return versionList.GetResponse();
        }
    }
}
