/*
 * Identifiers of message templates for order and position events, valued 0 to 5 by declaration
 * order.
 */
namespace GarsaVik.Common.Contracts.Client.Trade
{
    public enum BrokerInfoTemplates
    {
        PendingOrderSent,
        MarketOrderExecuted,
        PositionClosed,
        CloseConditionsUpdated,
        PendingOrderCanceled,
        PendingOrderUpdated
    }
}
