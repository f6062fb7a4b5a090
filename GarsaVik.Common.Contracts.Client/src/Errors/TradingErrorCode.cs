/*
 * Codes for why a trading request is rejected or fails, covering lots, prices, quotes,
 * instruments, limits and saving changes.
 */
namespace GarsaVik.Common.Contracts.Client.Errors
{
    /// <summary>
    /// Values come from declaration order starting at 0, so inserting or reordering members changes
    /// the number of every later code.
    /// </summary>
    public enum TradingErrorCode
    {
        InsufficientMarginLevel,
        DisabledInstrument,
        ZeroOrder,
        MinLotViolated,
        MaxLotViolated,
        LotStepViolated,
        ExecutionFailed,
        UnknowExecutionPrice,
        OpenPositionIncreaseViolated,
        OpenPositionDirectionChangeViolated,
        ClosePositionModificationProhibited,
        CurrencyConversionFailed,
        PendingOrderPriceHigh,
        PendingOrderPriceLow,
        UnknownPrice,
        PriceChanged,
        MoneyTransferRejected,
        SaveChangesFailed,
        AccountTypeMismatch,
        UnknownTradeCondition,
        MaxOrderViolated,
        ExpirationDateHasExpired,
        HolidayTrading,
        TickTimeout,
        TickProviderNotConnected,
        InvalidInstrumentId,
        InstrumentNotFound,
        InvalidTick,
        MaxPositionsExceededForInstrument,
        NoInstrument,
        NoQuotes
    }
}
