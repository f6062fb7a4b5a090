namespace Client.UIX
{
    internal sealed class ReferenceServiceClientScope
    {
        internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
        {
            versionList.AssemblyResolve -= previousOutput;
        }
    }
}
