namespace Client.UIX
{
    internal sealed class NetworkListClientScope
    {
        internal static string FreeDatabase(System.ResolveEventArgs versionList)
        {
            return versionList.Name;
        }
    }
}
