/*
 * Helpers for quoted instruments: a test that rejects prices, a typed price read that enforces it,
 * a factory for QuotedInstrument, and price-to-text helpers. Both FreeComponent overloads come
 * down to the same check of a value against zero. FreeDatabase and CurrencyConverter rely on it to
 * keep rejected prices out of calculations. ShowResource gets its text from the string that
 * SortProcess builds out of PriceScale.
 */
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using GarsaVik.Common.Contracts.Client.Errors;

using System;
using GarsaVik.Common.Contracts.Client.Global;

namespace Common.Tools
{
      public static class QuotedInstrumentExtensions
      {
            /// <summary>
            /// True means the price is rejected. CurrencyConverter and FreeDatabase both treat a
            /// true result as no usable quote.
            /// </summary>
            public static bool FreeComponent(decimal value)
            {
                  return NodeLoaderClientScope.FreeDatabase(value, 0m);
            }

            public static bool FreeComponent(decimal? value)
            {
                  // If this check on the nullable fails, the method returns true, so such a value
                  // counts as rejected along with the values the decimal overload rejects.
                  if (ProcessClientScope.FreeDatabase(ref value))
                  {
                        return QuotedInstrumentExtensions.FreeComponent(MethodEventArgsClientScope.FreeDatabase(ref value));
                  }

                  return true;
            }

            /// <summary>
            /// Any PriceType other than Bid or Ask throws before a price is read. A selected price
            /// that FreeComponent rejects throws InvalidTick, so a returned price has always passed
            /// the check.
            /// </summary>
            public static decimal FreeDatabase(this IQuotedInstrument instrument, PriceType priceType)
            {
                  var price = priceType switch
                  {
                        PriceType.Bid => instrument.Bid,
                        PriceType.Ask => instrument.Ask,
                        _ => throw ComponentManagerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(9066))
                  };

                  if (QuotedInstrumentExtensions.FreeComponent(price))
                  {
                        throw DomainQueueClientScope.FreeDatabase(TradingErrorCode.InvalidTick, VectorQueueClientScope.versionList);
                  }

                  return price;
            }

            /// <summary>
            /// This factory is the only shown way to create QuotedInstrument from outside, and it
            /// assigns each of the 13 parameters to its property. Ask comes before Bid in the
            /// parameter list, so callers must pass them in that order.
            /// </summary>
            public static IQuotedInstrument ClearSymbol(Guid id, decimal ask, decimal bid, int priceScale, Guid marginCurrencyId, Guid profitCurrencyId, string name, bool enabled, decimal lotSize, DateTime lastUpdate, Guid categoryId, int orderNumber, int tickReceiveTimeout)
            {
                  var instrument = new QuotedInstrument();

                  instrument.ID = id;
                  instrument.Bid = bid;
                  instrument.Ask = ask;
                  instrument.PriceScale = priceScale;
                  instrument.LotSize = lotSize;
                  instrument.MarginCurrencyID = marginCurrencyId;
                  instrument.ProfitCurrencyID = profitCurrencyId;
                  instrument.Enabled = enabled;
                  instrument.Name = name;
                  instrument.LastUpdate = lastUpdate;
                  instrument.CategoryID = categoryId;
                  instrument.OrderNumber = orderNumber;
                  instrument.TickReceiveTimeout = tickReceiveTimeout;

                  return instrument;
            }

            public static string SortProcess(this IQuotedInstrument instrument)
            {
                  // The result depends only on PriceScale, so instruments that share a scale get
                  // the same string.
                  return DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(9085), instrument.PriceScale);
            }

            public static string ShowResource(this IQuotedInstrument instrument, decimal price)
            {
                  return DockingPaneDesignerClientScope.FreeDatabase(instrument.SortProcess(), price);
            }

            /// <summary>
            /// When the check on price fails, a fixed text is returned instead of formatting, so
            /// callers always get a string.
            /// </summary>
            public static string ShowResource(this IQuotedInstrument instrument, decimal? price)
            {
                  if (ProcessClientScope.FreeDatabase(ref price))
                  {
                        return DockingPaneDesignerClientScope.FreeDatabase(instrument.SortProcess(), price);
                  }

                  return StoreConverterClientScope.FreeDatabase(9106);
            }
      }
}
