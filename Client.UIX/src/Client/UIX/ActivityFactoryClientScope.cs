namespace Client.UIX
{
    internal sealed class ActivityFactoryClientScope
    {
        internal static int FreeDatabase(System.Version versionList, System.Version previousOutput)
        {
            return versionList.CompareTo(previousOutput);
        }
    }
}
