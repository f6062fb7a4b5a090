/*
 * Distinguishes ask and bid prices, pinned to the explicit values 0 and 1.
 */
namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    public enum PriceType
    {
        Ask = 0,
        Bid = 1
    }
}
