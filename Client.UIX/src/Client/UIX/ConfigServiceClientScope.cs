namespace Client.UIX
{
    internal sealed class ConfigServiceClientScope
    {
        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            return versionList.Location;
        }
    }
}
