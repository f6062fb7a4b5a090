namespace Client.UIX
{
    internal sealed class FileSiteClientScope
    {
        internal static System.Type FreeDatabase(object versionList)
        {
            return versionList.GetType();
        }
    }
}
