/*
 * Gives trading code one disposable entry point to open, change, close and cancel positions by
 * Guid, each call returning a TradeResult, and to fetch positions as IPosition objects or arrays.
 * Most order methods come in two overloads that differ only in whether lots is decimal or double.
 * Buy, Sell and the Limit and Stop variants are short forms with fewer parameters than
 * OpenMarketPosition and OpenPendingPosition. Queries split positions into active, closed and
 * pending sets, and each can be filtered by magic number or by whether the caller opened them.
 */
using System;
using System.Linq;
using GarsaVik.Model.Trade;
namespace GarsaVik.Model.Programming.TradeSystems
{
    public interface ITrade : IDisposable
    {
        /// <summary>
        /// C# compiles optional parameter defaults such as price = 0 and deviation = -1 into each
        /// call site, so changing a default here only takes effect once callers are recompiled.
        /// </summary>
        TradeResult OpenPendingPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price = 0, int deviation = -1, Stops stops = null, DateTime? expiresAt = null, string comment = null, int? magicNumber = null);
        /// <summary>
        /// No implicit conversion exists in either direction between decimal and double, so passing
        /// an int literal like Buy(id, 1) is ambiguous and will not compile; callers must write 1m
        /// or 1.0.
        /// </summary>
        TradeResult OpenPendingPosition(Guid instrumentId, ExecutionRule type, double lots, double price = 0, int deviation = -1, Stops stops = null, DateTime? expiresAt = null, string comment = null, int? magicNumber = null);

        TradeResult BuyLimit(Guid instrumentId, decimal lots, double price, Stops stops = null);
        TradeResult BuyLimit(Guid instrumentId, double lots, double price, Stops stops = null);

        TradeResult SellLimit(Guid instrumentId, decimal lots, double price, Stops stops = null);
        TradeResult SellLimit(Guid instrumentId, double lots, double price, Stops stops = null);

        TradeResult BuyStop(Guid instrumentId, decimal lots, double price, Stops stops = null);
        TradeResult BuyStop(Guid instrumentId, double lots, double price, Stops stops = null);

        TradeResult SellStop(Guid instrumentId, decimal lots, double price, Stops stops = null);
        TradeResult SellStop(Guid instrumentId, double lots, double price, Stops stops = null);

        TradeResult OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, Stops stops = null, string comment = null, int? magicNumber = null);
        TradeResult OpenMarketPosition(Guid instrumentId, ExecutionRule type, double lots, double price, int deviation, Stops stops = null, string comment = null, int? magicNumber = null);

        TradeResult Buy(Guid instrumentId, decimal lots, Stops stops = null);
        TradeResult Buy(Guid instrumentId, double lots, Stops stops = null);

        TradeResult Sell(Guid instrumentId, decimal lots, Stops stops = null);
        TradeResult Sell(Guid instrumentId, double lots, Stops stops = null);
        TradeResult UpdatePendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt, double? stopLoss, double? takeProfit, string comment = null);
        TradeResult UpdatePendingPosition(Guid positionId, double lots, double price, int deviation, DateTime? expiresAt, double? stopLoss, double? takeProfit, string comment = null);

        /// <summary>
        /// Shorter update overload that takes no deviation, expiry or comment.
        /// </summary>
        TradeResult UpdatePendingPosition(Guid positionId, decimal lots, double price, double? stopLoss, double? takeProfit);
        TradeResult UpdatePendingPosition(Guid positionId, double lots, double price, double? stopLoss, double? takeProfit);

        TradeResult UpdateMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment = null);

        TradeResult CloseMarketPosition(Guid positionId, decimal lots, double price, int deviation, string comment = null);
        TradeResult CloseMarketPosition(Guid positionId, double lots, double price, int deviation, string comment = null);
        /// <summary>
        /// Takes only the position id, leaving out lots, price and deviation.
        /// </summary>
        TradeResult CloseMarketPosition(Guid positionId);

        TradeResult CancelPendingPosition(Guid positionId);

        IPosition GetPosition(Guid positionId);

        /// <summary>
        /// C# overload resolution binds GetActivePositions() to the parameterless overload, an int
        /// argument to the int overload and a bool to the bool overload; the int?, bool form is
        /// picked only for null, a nullable value or both arguments.
        /// </summary>
        IPosition[] GetActivePositions(int? magicNumber = null, bool isOpenedByMe = false);
        IPosition[] GetActivePositions();
        IPosition[] GetActivePositions(int magicNumber);
        IPosition[] GetActivePositions(bool isOpenedByMe);

        /// <summary>
        /// Only this overload filters closed positions by a from/to time range.
        /// </summary>
        IPosition[] GetClosedPositions(DateTime from, DateTime to, int? magicNumber = null);
        IPosition[] GetClosedPositions(int? magicNumber = null, bool isOpenedByMe = false);
        IPosition[] GetClosedPositions();
        IPosition[] GetClosedPositions(int magicNumber);
        IPosition[] GetClosedPositions(bool isOpenedByMe);


        /// <summary>
        /// Pending queries use the same four-overload pattern as the active and closed ones, and
        /// resolve in the same way.
        /// </summary>
        IPosition[] GetPendingPositions(int? magicNumber = null, bool isOpenedByMe = false);
        IPosition[] GetPendingPositions();
        IPosition[] GetPendingPositions(int magicNumber);
        IPosition[] GetPendingPositions(bool isOpenedByMe);
    }
}
