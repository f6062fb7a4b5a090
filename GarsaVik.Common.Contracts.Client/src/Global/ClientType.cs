/*
 * Kind of client, passed to the certificate request together with the client version.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public enum ClientType
    {
        ServiceManager,
        TradeClient,
        MobileClient
    }
}
