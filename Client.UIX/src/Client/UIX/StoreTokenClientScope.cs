namespace Client.UIX
{
    internal sealed class StoreTokenClientScope
    {
        internal static System.Runtime.Serialization.NetDataContractSerializer FreeDatabase()
        {
            return new System.Runtime.Serialization.NetDataContractSerializer();
        }
    }
}
