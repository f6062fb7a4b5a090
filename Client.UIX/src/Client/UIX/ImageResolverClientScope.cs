namespace Client.UIX
{
    internal sealed class ImageResolverClientScope
    {
        internal static void FreeDatabase(System.Runtime.Serialization.NetDataContractSerializer versionList, System.Runtime.Serialization.Formatters.FormatterAssemblyStyle previousOutput)
        {
            versionList.AssemblyFormat = previousOutput;
        }
    }
}
