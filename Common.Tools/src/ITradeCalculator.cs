/*
 * Trade arithmetic contract: order totals, swap, commission, margin, equity and profit figures are
 * all returned as decimals, and OpenQueue returns a nullable TradingErrorCode.
 */
namespace Common.Tools
{
    using System;

    using GarsaVik.Common.Contracts.Client.DTO;
    using GarsaVik.Common.Contracts.Client.Errors;
    using GarsaVik.Common.Contracts.Client.Global.Trade;

    public interface ITradeCalculator
    {
        OrderTotalDTO CalculateOrderTotal(Guid versionList, decimal previousOutput, decimal? logDisposed, decimal? @lock);

        decimal CalculateSwap(ITradeCondition versionList, decimal previousOutput, Guid logDisposed);

        decimal CalculateCommission(IQuotedInstrument versionList, decimal previousOutput, Guid logDisposed, decimal @lock);

        decimal CalculateMargin(IQuotedInstrument versionList, decimal previousOutput, Guid logDisposed, long @lock);

        decimal CalculateEquity(ITradeAccount versionList);
        decimal CalculatePositionsProfit(ITradeAccount versionList);
        decimal CalculateAccountMargin(ITradeAccount versionList);
        decimal CalculatePositionProfit(IPosition versionList, Guid previousOutput);
        /// <summary>
        /// Overload taking raw decimals and two Guids instead of a position; the trailing nullable
        /// decimal is null when omitted.
        /// </summary>
        decimal CalculatePositionProfit(decimal versionList, decimal previousOutput, Guid logDisposed, Guid @lock, decimal? childLog = null);

        /// <summary>
        /// The nullable result lets a call return no TradingErrorCode at all.
        /// </summary>
        TradingErrorCode? OpenQueue(Guid versionList);
    }
}
