/*
 * Classifies and converts ExecutionRule values as stateless extension methods, covering the kinds
 * Buy, Sell, BuyLimit, BuyStop, SellLimit and SellStop. The predicates split these kinds into
 * market or pending, limit or stop, and buy or sell. The converters flip the direction, drop the
 * pending kind, or pick the rule for a take-profit or stop-loss. The price helpers map the
 * direction onto Ask or Bid. The switch-based converters throw ArgumentOutOfRangeException for any
 * other value, ToPriceType, ToOppositePriceType and GetOrderType fall to their second branch, and
 * GetDirection throws a plain Exception.
 */
using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Trade
{
    [Intellisense(true)]
    public static class ExecutionRuleExtensions
    {
        #region Predicates

        /// <summary>
        /// True only for Buy and Sell, the two kinds that GetOrderType maps to OrderType.Market;
        /// the four limit and stop kinds give false.
        /// </summary>
        public static bool IsMarket(this ExecutionRule rule)
        {
            return rule == ExecutionRule.Buy || rule == ExecutionRule.Sell;
        }

        /// <summary>
        /// True for the four limit and stop kinds; Buy, Sell and any other value give false, so for
        /// the six handled kinds this is the negation of IsMarket.
        /// </summary>
        public static bool IsPending(this ExecutionRule rule)
        {
            return rule == ExecutionRule.BuyLimit ||
                   rule == ExecutionRule.BuyStop ||
                   rule == ExecutionRule.SellLimit ||
                   rule == ExecutionRule.SellStop;
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Swaps buy and sell but keeps the kind: BuyLimit becomes SellLimit and SellStop becomes
        /// BuyStop, so applying it twice returns the input.
        /// </summary>
        public static ExecutionRule ToOppositeRule(this ExecutionRule rule)
        {
            switch (rule)
            {
                case ExecutionRule.Buy:
                    return ExecutionRule.Sell;
                case ExecutionRule.Sell:
                    return ExecutionRule.Buy;
                case ExecutionRule.BuyLimit:
                    return ExecutionRule.SellLimit;
                case ExecutionRule.BuyStop:
                    return ExecutionRule.SellStop;
                case ExecutionRule.SellLimit:
                    return ExecutionRule.BuyLimit;
                case ExecutionRule.SellStop:
                    return ExecutionRule.BuyStop;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The result is always a limit in the opposite direction, whatever the input kind: Buy,
        /// BuyLimit and BuyStop all give SellLimit, and the three sell kinds all give BuyLimit.
        /// </summary>
        public static ExecutionRule ToOppositeRuleForTakeProfit(this ExecutionRule rule)
        {
            switch (rule)
            {
                case ExecutionRule.Buy:
                case ExecutionRule.BuyLimit:
                case ExecutionRule.BuyStop:
                    return ExecutionRule.SellLimit;
                case ExecutionRule.Sell:
                case ExecutionRule.SellLimit:
                case ExecutionRule.SellStop:
                    return ExecutionRule.BuyLimit;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Counterpart of ToOppositeRuleForTakeProfit that yields stops instead of limits: any buy
        /// kind gives SellStop, any sell kind gives BuyStop.
        /// </summary>
        public static ExecutionRule ToOppositeRuleForStopLoss(this ExecutionRule rule)
        {
            switch (rule)
            {
                case ExecutionRule.Buy:
                case ExecutionRule.BuyLimit:
                case ExecutionRule.BuyStop:
                    return ExecutionRule.SellStop;
                case ExecutionRule.Sell:
                case ExecutionRule.SellLimit:
                case ExecutionRule.SellStop:
                    return ExecutionRule.BuyStop;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Drops the pending kind and keeps the direction, so BuyStop gives Buy and SellLimit gives
        /// Sell; the result always satisfies IsMarket.
        /// </summary>
        public static ExecutionRule ToMarketRule(this ExecutionRule rule)
        {
            switch (rule)
            {
                case ExecutionRule.Buy:
                case ExecutionRule.BuyLimit:
                case ExecutionRule.BuyStop:
                    return ExecutionRule.Buy;
                case ExecutionRule.Sell:
                case ExecutionRule.SellLimit:
                case ExecutionRule.SellStop:
                    return ExecutionRule.Sell;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// For the six handled kinds this equals ToMarketRule followed by ToOppositeRule, e.g.
        /// BuyLimit gives Sell.
        /// </summary>
        public static ExecutionRule ToOppositeMarketRule(this ExecutionRule rule)
        {
            switch (rule)
            {
                case ExecutionRule.Buy:
                case ExecutionRule.BuyLimit:
                case ExecutionRule.BuyStop:
                    return ExecutionRule.Sell;
                case ExecutionRule.Sell:
                case ExecutionRule.SellLimit:
                case ExecutionRule.SellStop:
                    return ExecutionRule.Buy;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region Extensions

        /// <summary>
        /// IsLimit and IsStop each match one pair, so Buy and Sell give false for both.
        /// </summary>
        public static bool IsLimit(this ExecutionRule rule)
        {
            return rule == ExecutionRule.BuyLimit || rule == ExecutionRule.SellLimit;
        }

        public static bool IsStop(this ExecutionRule rule)
        {
            return rule == ExecutionRule.BuyStop || rule == ExecutionRule.SellStop;
        }

        /// <summary>
        /// IsBuy and IsSell together cover the six handled kinds; GetDirection, PriceTypeAsk,
        /// ToPriceType and ToOppositePriceType all build on IsBuy.
        /// </summary>
        public static bool IsBuy(this ExecutionRule rule)
        {
            return rule == ExecutionRule.Buy || rule == ExecutionRule.BuyLimit || rule == ExecutionRule.BuyStop;
        }


        /// <summary>
        /// Returns the same value as IsBuy, so a true result pairs with ToPriceType giving Ask.
        /// </summary>
        public static bool PriceTypeAsk(this ExecutionRule rule)
        {
            return IsBuy(rule);
        }

        /// <summary>
        /// The price side a position of the rule opens at (a buy at the ask), and the side it
        /// closes at.
        /// </summary>
        public static GarsaVik.Model.MarketData.PriceType ToPriceType(this ExecutionRule rule)
        {
            // Any rule that is not a buy kind gives Bid here instead of throwing, even a value
            // outside the six handled kinds.
            return IsBuy(rule) ? GarsaVik.Model.MarketData.PriceType.Ask : GarsaVik.Model.MarketData.PriceType.Bid;
        }

        /// <summary>
        /// Mirror of ToPriceType: a buy kind gives Bid, and everything else gives Ask.
        /// </summary>
        public static GarsaVik.Model.MarketData.PriceType ToOppositePriceType(this ExecutionRule rule)
        {
            return IsBuy(rule) ? GarsaVik.Model.MarketData.PriceType.Bid : GarsaVik.Model.MarketData.PriceType.Ask;
        }

        public static bool IsSell(this ExecutionRule type)
        {
            return type == ExecutionRule.Sell || type == ExecutionRule.SellLimit || type == ExecutionRule.SellStop;
        }
        /// <summary>
        /// Maps buy kinds to 1 and sell kinds to -1, e.g. SellStop returns -1. IsBuy is checked
        /// first, and only a value that neither predicate accepts reaches the throw.
        /// </summary>
        public static int GetDirection(this ExecutionRule rule)
        {
            if (IsBuy(rule))
            {
                return 1;
            }
            if (IsSell(rule))
            {
                return -1;
            }
            throw new Exception(global::Model.WindowTypeFunctionType.FreeDatabase(5737));
        }

        /// <summary>
        /// Decides only by IsMarket, so every other value is reported as OrderType.Pending,
        /// including one outside the six handled kinds.
        /// </summary>
        public static OrderType GetOrderType(this ExecutionRule rule)
        {
            return IsMarket(rule) ? OrderType.Market : OrderType.Pending;
        }
        #endregion
    }
}
