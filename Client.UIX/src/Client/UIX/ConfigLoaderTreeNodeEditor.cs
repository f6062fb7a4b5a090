namespace Client.UIX
{
    internal sealed class ConfigLoaderTreeNodeEditor
    {
        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            return versionList.Location;
        }
    }
}
