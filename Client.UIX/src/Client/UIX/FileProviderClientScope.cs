namespace Client.UIX
{
    internal sealed class FileProviderClientScope
    {
        internal static System.ArgumentException FreeDatabase(string versionList)
        {
            return new System.ArgumentException(versionList);
        }
    }
}
