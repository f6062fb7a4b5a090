/*
 * Does the money and price arithmetic for derivative trading: rounding to 2 or 4 places, turning
 * an instrument's pip or lot size into a value from its dependency type and quotes, swap and
 * trading-amount figures, pip counts and estimated profit, and two price checks. Each rounding
 * method follows one pattern: a helper step with a factor, then decimal.Ceiling or decimal.Floor,
 * then a second helper step with the same factor. The compound calculations call these rounding
 * methods last.
 */
namespace Model {
    using System;
    using GarsaVik.Model.MarketData;
    using GarsaVik.Model.Trade;

    public static class TradeMath {
        /// <summary>
        /// 小数点以下2桁で切り上げ
        /// </summary>
        /// <param name="amount">金額</param>
        public static decimal FreeComponent(decimal amount) {
            // decimal.Ceiling moves toward positive infinity, so a negative intermediate moves
            // toward zero, unlike RoundDownTo2Places, which uses decimal.Floor.
            return NodeSerializerFunctionType.FreeComponent(decimal.Ceiling(IconDesignerFunctionType.FreeComponent(amount, 100)), 100);
        }

        /// <summary>
        /// 小数点以下2桁で切り捨て
        /// </summary>
        /// <param name="amount">金額</param>
        public static decimal RoundDownTo2Places(decimal amount) {
            return NodeSerializerFunctionType.FreeComponent(decimal.Floor(IconDesignerFunctionType.FreeComponent(amount, 100)), 100);
        }

        /// <summary>
        /// 小数点以下4桁で切り捨て
        /// </summary>
        /// <param name="amount">金額</param>
        public static decimal RoundDownTo4Places(decimal amount) {
            return NodeSerializerFunctionType.FreeComponent(decimal.Floor(IconDesignerFunctionType.FreeComponent(amount, 10000)), 10000);
        }

        /// <summary>
        /// 乗算後、小数点以下2桁で切り上げ
        /// </summary>
        /// <param name="amount">金額</param>
        /// <param name="rate">乗数</param>
        public static decimal MultiplyRoundUp(decimal amount, decimal rate) {
            return FreeComponent(IconDesignerFunctionType.FreeComponent(amount, rate));
        }

        /// <summary>
        /// 乗除算後、小数点以下2桁で切り上げ
        /// </summary>
        /// <param name="amount">金額</param>
        /// <param name="divisor">除数</param>
        /// <param name="multiplier">乗数</param>
        public static decimal MultiplyDivideRoundUp(this decimal amount, decimal divisor, decimal multiplier) {
            // The amount is combined with the multiplier before the divisor step, and the
            // Ceiling-based FreeComponent runs only once, at the end, so the intermediate value is
            // not rounded.
            return FreeComponent(NodeSerializerFunctionType.FreeComponent(IconDesignerFunctionType.FreeComponent(amount, multiplier), divisor));
        }

        /// <summary>
        /// 派生商品（CFD）→円 変換
        /// </summary>
        /// <param name="instrument">派生商品</param>
        /// <param name="priceType">価格区分</param>
        /// <param name="price">レート（未指定時は現在値）</param>
        public static decimal SplitAddin(Instrument instrument, PriceType priceType, double? price = null) {
            // An invalid instrument, a zero rate, a cross rate whose base instrument passes the
            // ConnectionManagerFunctionType check, and a result that is not finite all give 0
            // instead of an exception.
            if (!instrument.IsValid) {
                return 0;
            }

            double pipValue = 0;
            var rate = price.HasValue ? price.Value : instrument[priceType].Price;

            // double.Epsilon is the smallest positive double, so this holds only for a rate of
            // exactly zero, of either sign, which guards the divisions below.
            if (Math.Abs(rate - 0) < double.Epsilon) {
                return 0;
            }

            // Direct case: Point 0.01, LotSize 10000 and rate 100 give 0.01 × 10000 / 100 = 1.
            // Indirect ignores the rate, CrossRateDirect multiplies by the base quote, and
            // CrossRateIndirect divides by it. Any other dependency leaves pipValue at 0.
            switch (instrument.Dependency) {
                case InstrumentsDependency.Direct:
                    pipValue = instrument.Point * instrument.LotSize / rate;
                    break;
                case InstrumentsDependency.Indirect:                   
                    pipValue = instrument.Point * instrument.LotSize;
                    break;
                case InstrumentsDependency.CrossRateDirect:
                case InstrumentsDependency.CrossRateIndirect:
                    if (ConnectionManagerFunctionType.FreeComponent(instrument.BaseInstrument, PcitureContextFunctionType.versionList)) {
                        return 0;
                    }

                    var quote = instrument.BaseInstrument[priceType];

                    if (instrument.Dependency == InstrumentsDependency.CrossRateDirect) {
                        pipValue = instrument.Point * instrument.LotSize * quote.Price / rate;                       
                    } else if (instrument.Dependency == InstrumentsDependency.CrossRateIndirect) {
                        pipValue = instrument.Point * instrument.LotSize / (rate * quote.Price);
                    }
                    break;
            }

            // Convert.ToDecimal throws OverflowException for infinity or NaN, which a zero base
            // quote in the CrossRateIndirect branch produces, so those cases return 0.
            if (double.IsInfinity(pipValue) || double.IsNaN(pipValue)) {
                return 0;
            }

            return Convert.ToDecimal(pipValue);
        }

        /// <summary>
        /// スワップ額計算
        /// </summary>
        /// <param name="condition">スワップポイントを持つ取引条件</param>
        /// <param name="executionRule">売買区分</param>
        /// <param name="amount">建玉数量</param>
        public static decimal CalculateSwap(TradeConditions condition, ExecutionRule executionRule, decimal amount) {
            // Any rule for which IsBuy is false, not only a sell, takes the short swap.
            var swapPoint = executionRule.IsBuy() ? condition.LongPositionSwap : condition.ShortPositionSwap;
            return IconDesignerFunctionType.FreeComponent(swapPoint, amount);
        }

        /// <summary>
        /// 建代金計算（M建分）
        /// </summary>
        /// <param name="divisor">除数</param>
        /// <param name="amount">金額</param>
        public static decimal CalculateTradingAmount(decimal divisor, decimal amount) {
            // When DeviceCollectionFunctionType.FreeComponent holds for the divisor and 0, the
            // result is 0 before the divisor reaches the NodeSerializerFunctionType step.
            if (DeviceCollectionFunctionType.FreeComponent(divisor, 0)) {
                return 0;
            }

            return RoundDownTo2Places(IconDesignerFunctionType.FreeComponent(NodeSerializerFunctionType.FreeComponent(amount, divisor), 100));
        }

        /// <summary>
        /// PIPS数計算
        /// </summary>
        /// <param name="currentPrice">現在値</param>
        /// <param name="entryPrice">建値</param>
        /// <param name="executionRule">売買区分</param>
        /// <param name="pipMultiplier">pips換算係数</param>
        /// <returns>差引き </returns>
        public static int CalculatePips(this double currentPrice, double entryPrice, ExecutionRule executionRule, double pipMultiplier) {
            // GetDirection sets the sign of the difference, and Convert.ToInt32 rounds to the
            // nearest integer with ties to even; for example, 1.2345 − 1.2300 with direction 1 and
            // multiplier 10000 gives 45.
            int direction = executionRule.GetDirection();
            return Convert.ToInt32((currentPrice - entryPrice) * direction * pipMultiplier);
        }

        /// <summary>
        /// 概算評価損益計算
        /// </summary>
        /// <param name="currentPrice">現在値</param>
        /// <param name="entryPrice">建値</param>
        /// <param name="executionRule">売買区分</param>
        /// <param name="tradingAmount">建代金</param>
        /// <param name="pipValue">1pips当たりの金額</param>
        /// <param name="pipMultiplier">pips換算係数</param>
        /// <param name="pips">PIPS数</param>
        /// <returns>概算評価損益</returns>
        public static decimal EstimateProfit(double currentPrice, double entryPrice, ExecutionRule executionRule, decimal tradingAmount, decimal pipValue, double pipMultiplier, out int pips) {
            // The pip count is worked out first and returned through the out parameter, then used
            // in the amount, so the profit and the reported pips come from the same rounded
            // integer.
            pips = CalculatePips(currentPrice, entryPrice, executionRule, pipMultiplier);
            return RoundDownTo2Places(IconDesignerFunctionType.FreeComponent(IconDesignerFunctionType.FreeComponent(tradingAmount, TextFileInvokerFunctionType.FreeComponent(pips)), pipValue));
        }

        /// <summary>
        /// 売却概算代金計算
        /// </summary>
        /// <param name="totalEvaluationProfit">約定代金合計</param>
        /// <param name="entrustmentCommission">委託手数料</param>
        /// <param name="claimsSwapProfit">受渡代金(スワップ)</param>
        public static decimal EstimateProceeds(this decimal totalEvaluationProfit, decimal entrustmentCommission, decimal claimsSwapProfit) {
            // The total goes through RoundDownTo2Places, while commission and swap are combined
            // and then passed through the Ceiling-based FreeComponent, so each side is rounded on
            // its own before the final step.
            return ActivitySettingsFunctionType.FreeComponent(RoundDownTo2Places(totalEvaluationProfit), FreeComponent(EditorDictionaryFunctionType.FreeComponent(entrustmentCommission, claimsSwapProfit)));
        }

        /// <summary>
        /// 派生商品（CFD）品目 pips額→円 変換
        /// </summary>
        /// <param name="instrument">派生商品</param>
        /// <param name="priceType">価格区分</param>
        public static decimal ReduceAssistant(Instrument instrument, PriceType priceType) {
            // Unlike SplitAddin, this reads the rate only from the instrument and does not check
            // it for zero. Direct uses the lot size alone, Indirect multiplies it by the rate, and
            // the cross-rate cases multiply or divide it by the base quote.
            if (!instrument.IsValid) {
                return 0;
            }

            double lotSize = instrument.LotSize;
            var rate = instrument[priceType].Price;
            double value = 0;
            switch (instrument.Dependency) {
                case InstrumentsDependency.Direct:                  
                    value = lotSize;
                    break;
                case InstrumentsDependency.Indirect:                    
                    value = lotSize * rate;
                    break;
                case InstrumentsDependency.CrossRateDirect:
                case InstrumentsDependency.CrossRateIndirect:

                    if (ConnectionManagerFunctionType.FreeComponent(instrument.BaseInstrument, PcitureContextFunctionType.versionList))
                    {
                        return 0;
                    }

                    var quote = instrument.BaseInstrument[priceType];
                    if (instrument.Dependency == InstrumentsDependency.CrossRateDirect) {
                        value = lotSize * quote.Price;                       
                    } else if (instrument.Dependency == InstrumentsDependency.CrossRateIndirect) {
                        value = lotSize / quote.Price;
                    }
                    break;
            }

            // A zero base quote in CrossRateIndirect gives infinity, or NaN for a zero lot size,
            // and this turns it into 0 so Convert.ToDecimal does not throw.
            if (double.IsInfinity(value) || double.IsNaN(value)) {
                return 0;
            }

            return Convert.ToDecimal(value);
        }	

        /// <summary>
        /// 建玉時簡易税金（派生商品・M建分）
        /// </summary>
        /// <param name="amount">金額</param>
        /// <param name="rate">乗数</param>
        /// <param name="quantity">数量</param>
        public static decimal EstimatePositionTax(decimal amount, decimal rate, long quantity) {
            // A zero quantity returns 0 before it reaches the OutlineEventArgsFunctionType and
            // NodeSerializerFunctionType steps.
            if (quantity == 0) {
                return 0;
            }
            return FreeComponent(NodeSerializerFunctionType.FreeComponent(IconDesignerFunctionType.FreeComponent(amount, rate), OutlineEventArgsFunctionType.FreeComponent(quantity)));
        }

        /// <summary>
        /// Ｍスワップ計算
        /// </summary>
        /// <param name="longInterestCost">買方金利調整額</param>
        /// <param name="swap">スワップ掛目(スワップポイント)</param>
        /// <param name="shortInterestCost">売方金利調整額</param>
        /// <param name="tradingAmount">建玉数量</param>
        /// <param name="dividendAdjustment">スワップ金利調整額（ロールオーバー金利調整額）</param>
        public static decimal CalculateMSwap(double longInterestCost, decimal swap, double shortInterestCost, decimal tradingAmount, double dividendAdjustment) {
            return IconDesignerFunctionType.FreeComponent(IconDesignerFunctionType.FreeComponent(ActivitySettingsFunctionType.FreeComponent(PageStackFunctionType.FreeComponent((double)shortInterestCost), IconDesignerFunctionType.FreeComponent(PageStackFunctionType.FreeComponent((double)longInterestCost), swap)), tradingAmount), PageStackFunctionType.FreeComponent((double)dividendAdjustment));
        }

        /// <summary>
        /// 価格差が許容pips数以内か判定
        /// </summary>
        /// <param name="currentPrice">現在値</param>
        /// <param name="referencePrice">基準価格</param>
        /// <param name="allowedPips">許容pips数</param>
        /// <param name="pipMultiplier">pips換算係数</param>
        public static bool IsWithinAllowedPips(double currentPrice, double? referencePrice, int? allowedPips, double pipMultiplier) {
            // No allowed pip count means no limit, so the check passes; a missing or zero
            // reference price makes it fail.
            if (!allowedPips.HasValue) {
                return true;
            }

            if (!referencePrice.HasValue || referencePrice == 0) {
                return false;
            }

            // Math.Round rounds ties to even and absorbs floating error: 1.2345 against 1.2300
            // with multiplier 10000 gives 45, so an allowance of 50 passes and 40 fails.
            var strength = (allowedPips.Value >= Math.Round(Math.Abs(currentPrice - referencePrice.Value) * pipMultiplier));
            return strength;
        }

        /// <summary>
        /// エントリー判定
        /// </summary>
        /// <param name="price">価格</param>
        /// <param name="triggerPrice">判定価格</param>
        /// <param name="isBuy">買いの場合 true</param>
        public static bool IsEntryTriggered(double price, double? triggerPrice, bool isBuy) {
            // A null trigger sets no condition and counts as triggered, while a price within
            // 0.0000001 of zero counts as no price and never triggers.
            if (!triggerPrice.HasValue) {
                return true;
            }

            if (Math.Abs(price - 0) < 0.0000001) {
                return false;
            }

            // A buy triggers at or above the trigger price and anything else at or below it; with
            // trigger 100, a buy at 100.5 triggers and a sell at 100.5 does not.
            if (isBuy) {
                return price >= triggerPrice;
            } 
            
            return price <= triggerPrice;
        }
    }
}
