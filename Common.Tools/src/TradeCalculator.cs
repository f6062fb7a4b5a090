/*
 * Trading arithmetic exported through MEF as ITradeCalculator. It covers order totals, commission,
 * margin, swap, position profit, equity and account margin. The instrument cache, trade-condition
 * cache, currency converter and trade context are all imported, so they must be composed in before
 * any method runs. Amounts are built from volume, lot size and prices, and many are converted into
 * a target currency by CurrencyExchange.ClearSymbol. Commission, margin and swap results go
 * through RoundAmount. The account-level methods sum results per position.
 */
namespace Common.Tools
{
    using System;
    using GarsaVik.Common.Contracts.Client;
    using GarsaVik.Common.Contracts.Client.DTO;
    using GarsaVik.Common.Contracts.Client.Errors;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Contracts.Client.Global.Trade;
    using System.ComponentModel.Composition;
    using System.Linq;

    [Export(typeof(ITradeCalculator))]
    public sealed class TradeCalculator : ITradeCalculator
    {
        [Import]
        private IEntityCache<IQuotedInstrument, Guid> InstrumentsCache { get; set; }
        [Import]
        private ICurrencyConverter CurrencyExchange { get; set; }
        [Import]
        private IEntityCache<ITradeCondition, Guid> TradeConditionCache { get; set; }
        [Import]
        private ITradeContext TradeContext { get; set; }
        /// <summary>
        /// Fills one order total from a single instrument and its trade condition, both looked up
        /// by the same id. The take-profit and stop-loss prices are optional, so the profits built from
        /// them come back null when no price is given.
        /// </summary>
        public OrderTotalDTO CalculateOrderTotal(Guid instrumentId, decimal volume, decimal? stopLossPrice, decimal? takeProfitPrice)
        {
            // Both caches are read with the same instrumentId, so a trade condition must be stored
            // under the id of its instrument for this lookup to find it.
            var instrument = EntityCacheExtensions.FreeComponent<IQuotedInstrument, Guid>(InstrumentsCache, instrumentId);
            var tradeCondition = EntityCacheExtensions.FreeComponent<ITradeCondition, Guid>(TradeConditionCache, instrumentId);
            var commissionPerLot = GroupHelperClientScope.FreeDatabase(tradeCondition);
            // The current user supplies the target currency id through
            // MenuItemCollectionClientScope.FreeDatabase for every figure below, and the leverage
            // through ConnectionEventArgsClientScope.FreeDatabase for the margin.
            var currentUser = TradeContext.FreeComponent;
            var orderTotal = NetworkServiceClientScope.FreeDatabase();
            DialogStreamClientScope.FreeDatabase(orderTotal, CalculateCommission(instrument, volume, MenuItemCollectionClientScope.FreeDatabase(currentUser), commissionPerLot));
            VectorResolverClientScope.FreeDatabase(orderTotal, CalculateMargin(instrument, volume, MenuItemCollectionClientScope.FreeDatabase(currentUser), ConnectionEventArgsClientScope.FreeDatabase(currentUser)));
            // The same nullable CalculateProfit overload serves both the order profit here and the
            // stop profit on the next line. Only the price passed in differs.
            GroupResolverClientScope.FreeDatabase(orderTotal, CalculateProfit(instrument, takeProfitPrice, volume, MenuItemCollectionClientScope.FreeDatabase(currentUser)));
            RegistryAttributeClientScope.FreeDatabase(orderTotal, CalculateProfit(instrument, stopLossPrice, volume, MenuItemCollectionClientScope.FreeDatabase(currentUser)));
            NetworkOptionsClientScope.FreeDatabase(orderTotal, CalculateSwap(tradeCondition, volume, MenuItemCollectionClientScope.FreeDatabase(currentUser)));
            // This last profit gets its price from the instrument itself, through
            // QuotedInstrumentExtensions.FreeDatabase with a selector derived from the volume,
            // instead of from a price the caller supplies.
            ActionServiceClientScope.FreeDatabase(orderTotal, CalculateProfit(instrument, QuotedInstrumentExtensions.FreeDatabase(instrument, FileTableClientScope.FreeDatabase(ServerEventArgsClientScope.FreeDatabase(volume))), volume, MenuItemCollectionClientScope.FreeDatabase(currentUser)));
            return orderTotal;
        }

        /// <summary>
        /// Finds the instrument through the id the condition exposes, combines volume with lot
        /// size, and returns 0 early when NodeLoaderClientScope.FreeDatabase holds for that amount
        /// against zero. Otherwise it goes on to price, scale, convert and round the amount.
        /// </summary>
        public decimal CalculateSwap(ITradeCondition forTradeCondition, decimal volume, Guid toCurrencyId)
        {
            var instrument = EntityCacheExtensions.FreeComponent<IQuotedInstrument, Guid>(InstrumentsCache, XmlFileFactoryClientScope.FreeDatabase(forTradeCondition));
            var transactionAmount = BookmarkSerializerClientScope.FreeDatabase(volume, instrument.LotSize);
            if (NodeLoaderClientScope.FreeDatabase(transactionAmount, 0m))
            {
                return 0m;
            }
            // A test of transactionAmount against zero chooses which of two trade-condition values
            // is used as the price.
            var priceBidOrAsk = NodeStackClientScope.FreeDatabase(transactionAmount, 0m) ? DialogEditorClientScope.FreeDatabase(forTradeCondition) : SelectionStackClientScope.FreeDatabase(forTradeCondition);
            // The priced amount is combined with the constant 10000 by
            // BuilderDictionaryClientScope. It is then converted from the margin currency with
            // OrderKind.Sell, as in CalculateMargin.
            return RoundAmount(CurrencyExchange.ClearSymbol(BuilderDictionaryClientScope.FreeDatabase(BookmarkSerializerClientScope.FreeDatabase(transactionAmount, priceBidOrAsk), 10000m), instrument.MarginCurrencyID, toCurrencyId, OrderKind.Sell));
        }
        public decimal CalculateCommission(IQuotedInstrument instrument, decimal volume, Guid toCurrencyId, decimal commissionPerLot)
        {
            // The amount is formed only from volume and commissionPerLot, through
            // BookmarkSerializerClientScope and then MenuOptionsClientScope, before RoundAmount.
            var amountBaseCurrency = MenuOptionsClientScope.FreeDatabase(BookmarkSerializerClientScope.FreeDatabase(volume, commissionPerLot));
            return RoundAmount(amountBaseCurrency);
        }

        public decimal CalculateMargin(IQuotedInstrument instrument, decimal volume, Guid toCurrencyId, long leverage)
        {
            // The volume, after MenuOptionsClientScope, is combined with lot size. That result is
            // combined with the value PartitionOptionsClientScope derives from leverage, then
            // converted from the margin currency and passed to RoundAmount.
            var amountBaseCurrency = BuilderDictionaryClientScope.FreeDatabase(BookmarkSerializerClientScope.FreeDatabase(MenuOptionsClientScope.FreeDatabase(volume), instrument.LotSize), PartitionOptionsClientScope.FreeDatabase(leverage));
            return RoundAmount(CurrencyExchange.ClearSymbol(amountBaseCurrency, instrument.MarginCurrencyID, toCurrencyId, OrderKind.Sell));
        }
        public decimal CalculateEquity(ITradeAccount account)
        {
            // Combines an account-level value from BuilderStackClientScope with the sum over all
            // the account's positions. Each position contributes its swap, combined by
            // ProjectSetClientScope with its profit.
            return ProjectSetClientScope.FreeDatabase(BuilderStackClientScope.FreeDatabase(account), QueueTypeClientScope.FreeDatabase(account).Sum(position =>
            {
                var swap = ProjectSettingsClientScope.FreeDatabase(position);
                var ignoredErrors = GroupClientScope.FreeComponent(2);
                ignoredErrors[0] = TradingErrorCode.NoQuotes;
                ignoredErrors[1] = TradingErrorCode.InstrumentNotFound;
                // The profit call runs inside TradeCalculatorExtensions.ClearSymbol, which also
                // receives the value from StoreConverterClientScope.FreeDatabase(9406) and a list
                // holding NoQuotes and InstrumentNotFound as the ignored errors.
                return ProjectSetClientScope.FreeDatabase(swap, TradeCalculatorExtensions.ClearSymbol<TradingErrorCode>(() => CalculatePositionProfit(position, MenuItemCollectionClientScope.FreeDatabase(account)), StoreConverterClientScope.FreeDatabase(9406), ignoredErrors));
            }));
        }
        public decimal CalculatePositionsProfit(ITradeAccount account)
        {
            // Uses the same per-position profit call and ignored-error list as CalculateEquity,
            // without the swap and the account-level term.
            return QueueTypeClientScope.FreeDatabase(account).Sum(position =>
            {
                var ignoredErrors = GroupClientScope.FreeComponent(2);
                ignoredErrors[0] = TradingErrorCode.NoQuotes;
                ignoredErrors[1] = TradingErrorCode.InstrumentNotFound;
                return TradeCalculatorExtensions.ClearSymbol<TradingErrorCode>(() => CalculatePositionProfit(position, MenuItemCollectionClientScope.FreeDatabase(account)), StoreConverterClientScope.FreeDatabase(9406), ignoredErrors);
            });
        }
        public decimal CalculateAccountMargin(ITradeAccount account)
        {
            // Groups the positions by instrument id, reduces each group with SumGroup, and
            // combines the per-instrument results with PackageLayoutClientScope.FreeDatabase.
            return PackageLayoutClientScope.FreeDatabase(QueueTypeClientScope.FreeDatabase(account).GroupBy(position => GetInstrumentID(position)).Select(group => SumGroup(group)));
        }
        public decimal CalculatePositionProfit(IPosition position, Guid profitCurrencyId)
        {
            // Takes open price, volume (through ServerEventArgsClientScope) and instrument id from
            // the position, and passes a null current price to the overload below.
            return CalculatePositionProfit(DeviceResolverClientScope.FreeDatabase(position), ServerEventArgsClientScope.FreeDatabase(DirectorySerializerClientScope.FreeDatabase(position)), PageTableClientScope.FreeDatabase(position), profitCurrencyId, default(decimal?));
        }

        public decimal CalculatePositionProfit(decimal openPrice, decimal volume, Guid instrumentID, Guid currencyID, decimal? currentPrice = default(decimal?))
        {
            // When the volume test against zero holds, the volume itself is returned before any
            // cache lookup or conversion.
            if (NodeLoaderClientScope.FreeDatabase(volume, 0m))
            {
                return volume;
            }
            var instrument = EntityCacheExtensions.FreeComponent<IQuotedInstrument, Guid>(InstrumentsCache, instrumentID);
            // When ProcessClientScope.FreeDatabase reports false for currentPrice, a price is
            // taken from the instrument and written back through the ref.
            if (!ProcessClientScope.FreeDatabase(ref currentPrice))
            {
                ToolboxTokenClientScope.FreeDatabase(ref currentPrice, QuotedInstrumentExtensions.FreeDatabase(instrument, FileTableClientScope.FreeDatabase(volume)));
            }
            var gav = BookmarkSerializerClientScope.FreeDatabase(BookmarkSerializerClientScope.FreeDatabase(volume, DomainTokenClientScope.FreeDatabase(openPrice, MethodEventArgsClientScope.FreeDatabase(ref currentPrice))), instrument.LotSize);
            // Unlike the order figures above, this profit is not passed to RoundAmount. It is
            // converted from the profit currency with OrderKind.Buy.
            return CurrencyExchange.ClearSymbol(gav, instrument.ProfitCurrencyID, currencyID, OrderKind.Buy);
        }
        public TradingErrorCode? OpenQueue(Guid instrumentId)
        {
            // Hands the trade context value, the instrument id and the trade-condition cache to
            // TradeCalculatorExtensions.ShowResource and returns its result as is.
            return TradeCalculatorExtensions.ShowResource(TradeContext.FreeComponent, instrumentId, TradeConditionCache);
        }
        private static decimal RoundAmount(decimal amount)
        {
            // Every rounded figure in this class goes through this one call, with 2 as the second
            // argument.
            return OutlineSetClientScope.FreeDatabase(amount, 2);
        }

        private decimal? CalculateProfit(IQuotedInstrument instrument, decimal? price, decimal volume, Guid toCurrencyId)
        {
            // Returns null when ProcessClientScope.FreeDatabase reports false for the price.
            // Otherwise it unwraps the price and calls the non-nullable overload, which is how
            // CalculateOrderTotal gets null take-profit and stop-loss profits.
            if (ProcessClientScope.FreeDatabase(ref price))
            {
                return CalculateProfit(instrument, MethodEventArgsClientScope.FreeDatabase(ref price), volume, toCurrencyId);
            }
            return default(decimal?);
        }
        private decimal CalculateProfit(IQuotedInstrument instrument, decimal price, decimal volume, Guid toCurrencyId)
        {
            // Joins the given price with an instrument quote through DomainTokenClientScope, then
            // combines the result with volume and with lot size.
            var gav = BookmarkSerializerClientScope.FreeDatabase(BookmarkSerializerClientScope.FreeDatabase(volume, DomainTokenClientScope.FreeDatabase(price, QuotedInstrumentExtensions.FreeDatabase(instrument, FileTableClientScope.FreeDatabase(volume)))), instrument.LotSize);
            // The property is copied to a local because C# cannot pass a property by ref.
            var marginCurrency = instrument.MarginCurrencyID;
            if (LineLoaderClientScope.FreeDatabase(ref marginCurrency, toCurrencyId))
            {
                // When LineLoaderClientScope.FreeDatabase matches the margin currency with the
                // target, the amount is combined with the price instead of going through the
                // currency converter.
                return BuilderDictionaryClientScope.FreeDatabase(gav, price);
            }
            return CurrencyExchange.ClearSymbol(gav, instrument.ProfitCurrencyID, toCurrencyId, OrderKind.Buy);
        }

        private static Guid GetInstrumentID(IPosition position)
        {
            return PageTableClientScope.FreeDatabase(position);
        }

        private static decimal SumGroup(IGrouping<Guid, IPosition> group)
        {
            // Each position adds its value to the long sum or to the short sum only when its
            // volume passes that side's test against zero; otherwise it adds 0.
            // FileServiceClientScope.FreeDatabase then combines the two sums.
            var longTotal = group.Sum(position => LongPositionValue(position));
            return FileServiceClientScope.FreeDatabase(longTotal, group.Sum(position => ShortPositionValue(position)));
        }

        private static decimal LongPositionValue(IPosition position)
        {
            // Returns 0 unless NodeStackClientScope.FreeDatabase holds for the position's volume
            // against zero.
            if (!NodeStackClientScope.FreeDatabase(DirectorySerializerClientScope.FreeDatabase(position), 0m))
            {
                return 0m;
            }
            return AssistantScopeClientScope.FreeDatabase(position);
        }

        private static decimal ShortPositionValue(IPosition position)
        {
            // Mirrors LongPositionValue, but uses the StubClientScope.FreeDatabase test on the
            // volume.
            if (!StubClientScope.FreeDatabase(DirectorySerializerClientScope.FreeDatabase(position), 0m))
            {
                return 0m;
            }
            return AssistantScopeClientScope.FreeDatabase(position);
        }
    }
}
