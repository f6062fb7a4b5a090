namespace Client.UIX
{
    internal sealed class DeviceTreeTreeNodeEditor
    {
        internal static System.Diagnostics.FileVersionInfo FreeDatabase(string versionList)
        {
            return System.Diagnostics.FileVersionInfo.GetVersionInfo(versionList);
        }
    }
}
