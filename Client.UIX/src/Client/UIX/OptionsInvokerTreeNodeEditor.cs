namespace Client.UIX
{
    internal sealed class OptionsInvokerTreeNodeEditor
    {
        internal static string FreeDatabase(System.Diagnostics.FileVersionInfo versionList)
        {
            return versionList.FileVersion;
        }
    }
}
