namespace Client.UIX
{
    internal sealed class WindowTreeClientScope
    {
        internal static void FreeDatabase(System.Runtime.Serialization.NetDataContractSerializer versionList, System.Runtime.Serialization.SerializationBinder previousOutput)
        {
            versionList.Binder = previousOutput;
        }
    }
}
