/*
 * Order-type, close-reason and order-state enumerations; only the order states set explicit
 * numbers.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
    public enum ExecutionRuleEnumDTO
    {
        Buy,
        Sell,
        BuyLimit,
        SellLimit,
        BuyStop,
        SellStop,
    }

    public enum OrderCloseReasonEnumDTO
    {
        NotSupports,
        UserCancel,
        PositionClosed,
        Expired,
        ExecutionFailed
    }

    public enum OrderStateEnumDTO
    {
        PendingOpen = 0,
        Canceled = 1, 
        Executed = 2,
        PendingClose = 3,
        /// <summary>
        /// Inactive is numbered 100, apart from the consecutive states 0 to 3.
        /// </summary>
        Inactive = 100
    }
}
