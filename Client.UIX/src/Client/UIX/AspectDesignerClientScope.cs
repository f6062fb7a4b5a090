namespace Client.UIX
{
    internal sealed class AspectDesignerClientScope
    {
        internal static string[] FreeDatabase(System.Reflection.Assembly versionList)
        {
            return versionList.GetManifestResourceNames();
        }
    }
}
