namespace Client.UIX
{
    internal sealed class PackageProviderClientScope
    {
        internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
        {
            versionList.ResourceResolve += previousOutput;
        }
    }
}
