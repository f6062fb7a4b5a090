/*
 * Converts an amount from one currency to another through the quoted instrument cached for that
 * currency pair. CurrencyConverter builds both key orders for the pair and, depending on the
 * amount and the OrderKind, reads Ask or Bid from the reverse pair or the direct pair.
 * QuotedInstrumentExtensions.FreeComponent decides whether a price can be used. If neither pair
 * gives a usable price, the method logs both ids and throws an InvalidInstrumentId error.
 */
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using GarsaVik.Common.Contracts.Client.Errors;

using System;
using System.ComponentModel.Composition;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Global.Trade;
using NLog;
using System.Windows.Threading;

namespace Common.Tools
{
      /// <summary>
      /// Exported to MEF under ICurrencyConverter, so a composition container hands it out through
      /// that interface.
      /// </summary>
      [Export(typeof(ICurrencyConverter))]
      public sealed class CurrencyConverter : ICurrencyConverter
      {
            private static readonly Logger logger = StoreInfoClientScope.FreeDatabase();

            /// <summary>
            /// MEF sets this property during composition, so ClearSymbol can only be used on an
            /// instance that has been composed.
            /// </summary>
            [Import]
            private IEntityCache<IQuotedInstrument, Tuple<Guid, Guid>> InstrumentsByCurrenciesCache { get; set; }

            public decimal ClearSymbol(decimal amount, Guid fromCurrencyId, Guid toCurrencyId, OrderKind orderKind = OrderKind.MarketOrder)
            {
                  // Returns the amount unchanged, without any lookup, when the check on the two
                  // ids holds or the amount fails the same zero test that FreeComponent applies to
                  // prices.
                  if (LineLoaderClientScope.FreeDatabase(ref fromCurrencyId, toCurrencyId) || NodeLoaderClientScope.FreeDatabase(amount, 0m))
                  {
                        return amount;
                  }

                  // Both key orders are needed because the cache may hold the pair under either
                  // currency order.
                  var toFromKey = Tuple.Create(toCurrencyId, fromCurrencyId);
                  IQuotedInstrument instrument;
                  var fromToKey = Tuple.Create(fromCurrencyId, toCurrencyId);

                  // Picks which side is read: in this branch the reverse pair gives its Ask and
                  // the direct pair gives its Bid, and after the branch the sides are swapped. Any
                  // OrderKind other than these two always uses the code after the branch.
                  if ((NodeStackClientScope.FreeDatabase(amount, 0m) && orderKind == OrderKind.MarketOrder) || (StubClientScope.FreeDatabase(amount, 0m) && orderKind == OrderKind.MarketIfTouchedOrder))
                  {
                        // The reverse pair is tried first. If it is missing, or its price is
                        // rejected, the code falls through to the direct pair.
                        if (this.InstrumentsByCurrenciesCache.FreeComponent(toFromKey, out instrument))
                        {
                              if (!QuotedInstrumentExtensions.FreeComponent(instrument.Ask))
                              {
                                    return BuilderDictionaryClientScope.FreeDatabase(amount, instrument.Ask);
                              }
                        }

                        if (this.InstrumentsByCurrenciesCache.FreeComponent(fromToKey, out instrument))
                        {
                              if (!QuotedInstrumentExtensions.FreeComponent(instrument.Bid))
                              {
                                    return BookmarkSerializerClientScope.FreeDatabase(amount, instrument.Bid);
                              }
                        }
                        // This branch throws rather than falling through, so the code after it
                        // runs only when the branch condition is false.
                        logger.Error(StoreConverterClientScope.FreeDatabase(8981), fromCurrencyId, toCurrencyId);
                        throw DomainQueueClientScope.FreeDatabase(TradingErrorCode.InvalidInstrumentId, VectorQueueClientScope.versionList);
                  }

                  if (this.InstrumentsByCurrenciesCache.FreeComponent(toFromKey, out instrument))
                  {
                        if (!QuotedInstrumentExtensions.FreeComponent(instrument.Bid))
                        {
                              return BuilderDictionaryClientScope.FreeDatabase(amount, instrument.Bid);
                        }
                  }

                  if (this.InstrumentsByCurrenciesCache.FreeComponent(fromToKey, out instrument))
                  {
                        if (!QuotedInstrumentExtensions.FreeComponent(instrument.Ask))
                        {
                              return BookmarkSerializerClientScope.FreeDatabase(amount, instrument.Ask);
                        }
                  }
                  logger.Error(StoreConverterClientScope.FreeDatabase(8981), fromCurrencyId, toCurrencyId);
                  throw DomainQueueClientScope.FreeDatabase(TradingErrorCode.InvalidInstrumentId, VectorQueueClientScope.versionList);
            }
      }
}
