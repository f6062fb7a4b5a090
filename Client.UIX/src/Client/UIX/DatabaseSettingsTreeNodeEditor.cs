namespace Client.UIX
{
    internal sealed class DatabaseSettingsTreeNodeEditor
    {
        internal static System.IO.Stream FreeDatabase(System.Net.WebClient versionList, System.Uri previousOutput)
        {
            return versionList.OpenRead(previousOutput);
        }
    }
}
