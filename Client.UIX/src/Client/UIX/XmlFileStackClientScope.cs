namespace Client.UIX
{
    internal sealed class XmlFileStackClientScope
    {
        internal static bool FreeDatabase(System.Diagnostics.Process versionList)
        {
            return versionList.Start();
        }
    }
}
