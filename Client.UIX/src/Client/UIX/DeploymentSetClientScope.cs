namespace Client.UIX
{
    internal sealed class DeploymentSetClientScope
    {
        internal static void FreeDatabase(System.Runtime.Serialization.NetDataContractSerializer versionList, System.IO.Stream previousOutput, object logDisposed)
        {
            versionList.Serialize(previousOutput, logDisposed);
        }
    }
}
