namespace Client.UIX
{
    internal sealed class BuilderFactoryClientScope
    {
        internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
        {
            versionList.AssemblyResolve += previousOutput;
        }
    }
}
