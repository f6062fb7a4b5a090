namespace Client.UIX
{
    internal sealed class ResourceHelperClientScope
    {
        internal static object FreeDatabase(System.Runtime.Serialization.NetDataContractSerializer versionList, System.IO.Stream previousOutput)
        {
            return versionList.Deserialize(previousOutput);
        }
    }
}
