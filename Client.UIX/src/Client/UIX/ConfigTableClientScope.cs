namespace Client.UIX
{
    internal sealed class ConfigTableClientScope
    {
        internal static int FreeDatabase(System.Exception versionList)
        {
            return versionList.HResult;
        }
    }
}
