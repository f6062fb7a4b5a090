/*
 * Trade helpers: a ratio of a value to a base scaled by 100, a wrapper that turns chosen error
 * details into a zero result, and a per-instrument position limit check. ShowResource combines the
 * cached trade condition with SortProcess and returns an error code or null.
 */
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Global.Trade;
using GarsaVik.Common.Contracts.Client.Errors;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using NLog;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;


namespace Common.Tools
{
      public static class TradeCalculatorExtensions
      {
            private static readonly Logger logger = StoreInfoClientScope.FreeDatabase();

            /// <summary>
            /// When baseValue passes the zero test, the combination with baseValue is skipped: the
            /// result is 100 if value also passes, decimal.MinValue if value passes the second
            /// check, and decimal.MaxValue otherwise.
            /// </summary>
            public static decimal FreeDatabase(decimal baseValue, decimal value)
            {
                  if (NodeLoaderClientScope.FreeDatabase(baseValue, 0m))
                  {
                        if (NodeLoaderClientScope.FreeDatabase(value, 0m))
                        {
                              return 100m;
                        }

                        if (StubClientScope.FreeDatabase(value, 0m))
                        {
                              return decimal.MinValue;
                        }

                        return decimal.MaxValue;
                  }

                  return BookmarkSerializerClientScope.FreeDatabase(BuilderDictionaryClientScope.FreeDatabase(value, baseValue), 100m);
            }

            /// <summary>
            /// Runs f. An ExceptionWithDetail&lt;TDetail&gt; whose Detail is in ignoredDetails is
            /// logged at Warn level with message and turned into 0. Any other detail is rethrown
            /// with its stack trace kept, and other exception types are not caught. ignoredDetails
            /// is read only when such an exception occurs, and LINQ Contains throws
            /// ArgumentNullException if it is null.
            /// </summary>
            public static decimal ClearSymbol<TDetail>(Func<decimal> f, string message, IEnumerable<TDetail> ignoredDetails)
            {
                  try
                  {
                        return ControlClientScope.FreeDatabase(f);
                  }
                  catch (ExceptionWithDetail<TDetail> exception)
                  {
                        if (ignoredDetails.Contains(exception.Detail))
                        {
                              SolutionServiceClientScope.FreeDatabase(TradeCalculatorExtensions.logger, LogLevel.Warn, message, exception);

                              return 0m;
                        }

                        throw;
                  }
            }

            /// <summary>
            /// True when the account holds fewer positions on this instrument than the limit taken
            /// from condition. Take stops counting at the limit: with a limit of 3, two matches
            /// give 2 &lt; 3, true, and five matches give 3 &lt; 3, false. A limit of zero or less
            /// always gives false.
            /// </summary>
            public static bool SortProcess(this ITradeAccount account, ITradeCondition condition, Guid instrumentId)
            {
                  return QueueTypeClientScope.FreeDatabase(account).Where(position => ConnectionResolverClientScope.FreeDatabase(PageTableClientScope.FreeDatabase(position), instrumentId)).Take(ContextStackClientScope.FreeDatabase(condition)).Count() < ContextStackClientScope.FreeDatabase(condition);
            }

            /// <summary>
            /// The condition lookup must come first because SortProcess needs it. A missing
            /// condition gives NoInstrument, a reached limit gives
            /// MaxPositionsExceededForInstrument, and null means neither check failed.
            /// </summary>
            public static TradingErrorCode? ShowResource(this ITradeAccount account, Guid instrumentId, IEntityCache<ITradeCondition, Guid> conditions)
            {
                  ITradeCondition condition;
                  if (!conditions.FreeComponent(instrumentId, out condition))
                  {
                        return TradingErrorCode.NoInstrument;
                  }

                  if (!TradeCalculatorExtensions.SortProcess(account, condition, instrumentId))
                  {
                        return TradingErrorCode.MaxPositionsExceededForInstrument;
                  }

                  return null;
            }
      }
}
