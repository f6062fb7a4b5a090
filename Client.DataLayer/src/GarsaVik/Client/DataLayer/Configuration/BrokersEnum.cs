/*
 * Lists four broker kinds, numbered implicitly from UBKMarket as 0 to Server as 3.
 */
namespace GarsaVik.Client.DataLayer.Configuration
{
    public enum BrokersEnum
    {
        UBKMarket,
        PrimeBroker,
        Direct,
        Server
    }
}
