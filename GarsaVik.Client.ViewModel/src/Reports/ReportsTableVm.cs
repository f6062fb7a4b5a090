/*
 * Builds the rows of a trading-results report screen from a MathReport held in ResultReport:
 * overall results, long and short criteria, analytical indicators and, for iPAMM accounts only,
 * three trading-quality scores shown as bars. FillData stores the account kind and number format,
 * then builds every list; ClearAll rebuilds them with "- -" placeholders; RefreshData only
 * re-raises change notifications. The Get* builders read _isIpamm, _numberFormat and ResultReport
 * at call time, so those must be set before any non-empty build. The quality scores come from the
 * internal TradeIntensity, AverageTimeHoldingAllPositions, TradeProfitabilityAllPositions and
 * EtallonProfitArray values, set elsewhere in the assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Reports;
using GarsaVik.Client.ViewModel.Reports;

namespace GarsaVik.Client.ViewModel.Reports
{
    /// <summary>
    /// Модель вида, содержащая показатели периода выполнения торговых операций
    /// </summary>
    public sealed class ReportsTableVm : TradeReportsBaseVm
    {
        #region Const

        /// <summary>
        /// Serves two roles in the quality scores: the lowest score returned for any non-zero
        /// input, and the step every larger score is rounded down to.
        /// </summary>
        private const double MinValue = 5;
        /// <summary>
        /// Placeholder text shown in every value cell while lists are built in empty mode.
        /// </summary>
        private const string NoValue = "- -";
        /// <summary>
        /// Deals per day that maps to a 100 intensity score; GetVarianceStiringValue also uses it
        /// as the boundary between the middling and aggressive variance bands.
        /// </summary>
        private const double MaxDealsCount = 1.5;
        /// <summary>
        /// Holding time in hours at which the holding-time score falls to 0 before the MinValue
        /// floor is applied.
        /// </summary>
        private const int MaxHours = 15;
        /// <summary>
        /// Compared against with Double.Epsilon tolerance to detect zero inputs, and returned as
        /// the score for them.
        /// </summary>
        private const double ZeroValue = 0.0;

        #endregion

        #region Public Properties

        /// <summary>
        /// Scale of the quality scores: inputs are turned into percentages of 100 before rounding.
        /// </summary>
        public const int HundredPercents = 100;

        /// <summary>
        /// Итоговый результат торгов
        /// </summary>
        public IList<ResultOfTradeVm> ResultOfTrade { get; private set; }

        /// <summary>
        /// Критерии торгов
        /// </summary>
        public IList<CriterionItemVm> Criterion { get; private set; }

        /// <summary>
        /// Аналитические показатели торгов
        /// </summary>
        public IList<AnaliticalTradeIndicatorsItemsVm> AnaliticalTradeIndicators { get; private set; }

        /// <summary>
        /// Built only when the account is iPAMM; for other accounts it keeps whatever value it last
        /// had.
        /// </summary>
        public IList<TradingQualityIndicatorsItemVm> TradingQualityIndicators { get; private set; }

        #endregion

        #region Private and internal fields

        /// <summary>
        /// Chooses iPAMM or simple-account rows and formats; set by FillData before the lists are
        /// built.
        /// </summary>
        private bool _isIpamm;
        /// <summary>
        /// Format string passed by the caller of FillData and applied to money values; only read
        /// during later builds.
        /// </summary>
        private string _numberFormat;
        /// <summary>
        /// Source of every non-placeholder value; the Get* builders read it without a null check
        /// whenever isEmpty is false.
        /// </summary>
        internal global::Model.MathReport ResultReport { get; set; }

        // Значения интенсивности торговли, общее время торгових операций индикации торгового качества в жане "Критерии торги"
        internal double TradeIntensity { get; set; }
        /// <summary>
        /// Input of the holding-time score, in hours, as taken by
        /// GetAverageTimeHoldingAllPositionsValue.
        /// </summary>
        internal double AverageTimeHoldingAllPositions { get; set; }
        /// <summary>
        /// Compared with the average of EtallonProfitArray to give the profitability score.
        /// </summary>
        internal double TradeProfitabilityAllPositions { get; set; }
        /// <summary>
        /// Averaged (sum divided by count) to give the reference value for the profitability score;
        /// an empty list makes that score 0.
        /// </summary>
        internal List<double> EtallonProfitArray { get; set; }

        // Заглушки для заполнения полей в pdf-документе
        internal IList<CriterionItemVm> CriterionPdf
        {
            // Rebuilt on every read with the PDF layout, which merges the currency and pips
            // averages into one row instead of inserting a separate row.
            get { return GetCriterion(pdf: true); }
        }

        /// <summary>
        /// Rebuilt on every read; print mode changes only the label of the profitability row.
        /// </summary>
        internal IList<AnaliticalTradeIndicatorsItemsVm> AnaliticalTradeIndicatorsPrint
        {
            // Not empty mode, so ResultReport must be set before this property is read.
            get { return GetAnaliticalTradeIndicators(isPrintMode: true); }
        }


        #endregion

        #region ResultOfTrade methods

        /// <summary>
        /// Получить итоговые результаты торгов
        /// </summary>
        /// <param name="isEmpty">Только начало расчетов</param>
        /// <returns>Лист с объектами заполнения</returns>
        public IList<ResultOfTradeVm> GetResultOfTrade(bool isEmpty = false)
        {
            // Заполнение итоговых результатов
            var listItems = new List<ResultOfTradeVm>
            {
                new ResultOfTradeVm
                {
                    // Count of trades is row 0; for simple accounts the initial-deposit row is
                    // inserted at index 1, giving 8 rows instead of 7. "n0" prints the count with
                    // group separators and no decimals.
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_CountOfAllTrades,
                    Value = isEmpty ? NoValue : ResultReport.CountOfAllTrades.ToString("n0"),
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_CountOfAllTradesToolTip
                },
                new ResultOfTradeVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_NetProfit,
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.NetProfit,2).ToString(_numberFormat),
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_NetProfitToolTip
                },
                new ResultOfTradeVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_TotalProfit,
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.TotalProfit, 2).ToString(_numberFormat),
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_TotalProfitToolTip
                },
                new ResultOfTradeVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_TotallLoss,
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.TotalLoss, 2).ToString(_numberFormat),
                    IsRed = true,
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_TotallLossToolTip
                },
                new ResultOfTradeVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_MaximumDrawdown,
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.MaximumDrawdown, 2).ToString(_numberFormat),
                    IsRed = true,
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_MaximumDrawdownToolTip
                },
                new ResultOfTradeVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_MaximumDrawdownPeriod,
                    Value = isEmpty ? NoValue : 
                            string.Format("{0} {1} {2}", ResultReport.MaximumDrawdownPeriod.Days + ResourcesReports.ReportsViewModel_Days, 
                            ResultReport.MaximumDrawdownPeriod.Hours + ResourcesReports.ReportsViewModel_Hours, 
                            ResultReport.MaximumDrawdownPeriod.Minutes + ResourcesReports.ReportsViewModel_Minutes),
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_MaximumDrawdownPeriodToolTip
                },
                new ResultOfTradeVm
                {
                    Name = _isIpamm 
                        ? ResourcesReports.ReportsViewModel_ResultOfTrade_AverageVolumeOrderIpamm
                        : ResourcesReports.ReportsViewModel_ResultOfTrade_AverageVolumeOrder,
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.AverageVolumeOrder, _isIpamm ? 3 : 5).ToString(_isIpamm ? "n2" : _numberFormat),
                    ToolTip = _isIpamm 
                        ? ResourcesReports.ReportsViewModel_ResultOfTrade_AverageVolumeOrderIpammToolTip
                        : ResourcesReports.ReportsViewModel_ResultOfTrade_AverageVolumeOrderToolTip
                }
            };

            // В случае с просто счетом дополнительно отображается начальный депозит
            if (!_isIpamm) listItems.Insert(1,
                new ResultOfTradeVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_InitialDeposit,
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.InitialDeposit, 2).ToString(_numberFormat),
                    ToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_InitialDepositToolTip
                });

            // Each call returns a new list, so callers never share rows with an earlier build.
            return listItems;
        }

        #endregion

        #region Criterion methods
        
        /// <summary>
        /// Получить инфо по критериям
        /// </summary>
        /// <param name="isEmpty">Только начало расчетов</param>
        /// <returns>Лист с объектами заполнения</returns>
        private IList<CriterionItemVm> GetCriterion(bool isEmpty = false, bool pdf = false)
        {
            // Заполнение критериев торгов
            var listItems = new List<CriterionItemVm>
            {
                new CriterionItemVm
                {
                    // Rows 0 to 6 are long, short, biggest deal, average by pips, uninterrupted
                    // trades, series duration and holding time; the code after the initializer
                    // addresses row 3 by index, so reordering these rows changes which row gets
                    // the deposit-currency data. The "(0%)" custom format multiplies by 100, so a
                    // stored 0.256 rounds to 0.26 and prints "(26%)", while the biggest-deal
                    // suffix appends "%" to the raw rounded number without scaling.
                    Name = ResourcesReports.ReportsViewModel_LongPositions,
                    ToolTip = ResourcesReports.ReportsViewModel_LongPositionsToolTip,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : ResultReport.LongLosingPosition.ToString("n0"), 
                                         Suffix = isEmpty ? "" : Math.Round(ResultReport.LongLosingPositionPercent, 2).ToString("(0%)")},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : ResultReport.LongProfitabilityPosition.ToString("n0"),
                                         Suffix = isEmpty ? "" : Math.Round(ResultReport.LongProfitabilityPositionPercent, 2).ToString("(0%)")}
                },
                new CriterionItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_ShortPositions,
                    ToolTip = ResourcesReports.ReportsViewModel_ShortPositionsTooTip,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : ResultReport.ShortLosingPosition.ToString("n0"), 
                                         Suffix = isEmpty ? "" : Math.Round(ResultReport.ShortLosingPositionPercent, 2).ToString("(0%)")},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : ResultReport.ShortProfitabilityPosition.ToString("n0"),
                                         Suffix = isEmpty ? "" : Math.Round(ResultReport.ShortProfitabilityPositionPercent, 2).ToString("(0%)")}
                },
                new CriterionItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_TheBiggestDeal,
                    ToolTip = ResourcesReports.ReportsViewModel_TheBiggestDealToolTip,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : Math.Round(ResultReport.TheBiggestLosingDeal, 2).ToString(_numberFormat), 
                                         Suffix = isEmpty ? "" : string.Format("({0}%)", Math.Round(ResultReport.TheBiggestLosingDealPercent,
                                                               2).ToString(CultureInfo.CurrentCulture))},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : Math.Round(ResultReport.TheBiggestProfitabilityDeal, 2).ToString(_numberFormat),
                                         Suffix = isEmpty ? "" : string.Format("({0}%)", Math.Round(ResultReport.TheBiggestProfitabilityDealPercent,
                                                               2).ToString(CultureInfo.CurrentCulture))}
                },
                new CriterionItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_AverageTradeByPips,
                    ToolTip = ResourcesReports.ReportsViewModel_AverageTradeToolTipByPips,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : Math.Round(_isIpamm ? ResultReport.AverageLosingTradeByDepositCurrency : ResultReport.AverageLosingTradeByPips, 2).ToString(CultureInfo.CurrentCulture)},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : Math.Round(_isIpamm ? ResultReport.AverageProfitabilityTradeByDepositCurrency : ResultReport.AverageProfitabilityTradeByPips, 2).ToString(CultureInfo.CurrentCulture)}
                },
                new CriterionItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_MaximumUninterruptedTrades,
                    ToolTip = ResourcesReports.ReportsViewModel_MaximumUninterruptedTradesToolTip,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : ResultReport.MaximumLosingUninterruptedTrades.ToString("F0")},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : ResultReport.MaximumProfitabilityUninterruptedTrades.ToString("F0")}
                },
                new CriterionItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_DurationSeries,
                    ToolTip = ResourcesReports.ReportsViewModel_DurationSeriesToolTip,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : 
                                         string.Format("{0} {1} {2}", ResultReport.DurationLosingSeries.Days + ResourcesReports.ReportsViewModel_Days, 
                                         ResultReport.DurationLosingSeries.Hours + ResourcesReports.ReportsViewModel_Hours, 
                                         ResultReport.DurationLosingSeries.Minutes + ResourcesReports.ReportsViewModel_Minutes)},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : 
                                         string.Format("{0} {1} {2}", ResultReport.DurationProfitabilitySeries.Days + ResourcesReports.ReportsViewModel_Days, 
                                         ResultReport.DurationProfitabilitySeries.Hours + ResourcesReports.ReportsViewModel_Hours, 
                                         ResultReport.DurationProfitabilitySeries.Minutes + ResourcesReports.ReportsViewModel_Minutes)}
                },
                new CriterionItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_AverageTimeHoldPosition,
                    ToolTip = ResourcesReports.ReportsViewModel_AverageTimeHoldPositionToolTip,
                    Loss = new LossAndProfitVm{Value = isEmpty ? NoValue : 
                                         string.Format("{0} {1} {2}", ResultReport.AverageTimeHoldLosingPosition.Days + ResourcesReports.ReportsViewModel_Days, 
                                         ResultReport.AverageTimeHoldLosingPosition.Hours + ResourcesReports.ReportsViewModel_Hours,
                                         ResultReport.AverageTimeHoldLosingPosition.Minutes + ResourcesReports.ReportsViewModel_Minutes)},
                    Profit = new LossAndProfitVm{Value = isEmpty ? NoValue : 
                                         string.Format("{0} {1} {2}", ResultReport.AverageTimeHoldProfitabilityPosition.Days + ResourcesReports.ReportsViewModel_Days, 
                                         ResultReport.AverageTimeHoldProfitabilityPosition.Hours + ResourcesReports.ReportsViewModel_Hours, 
                                         ResultReport.AverageTimeHoldProfitabilityPosition.Minutes + ResourcesReports.ReportsViewModel_Minutes)}
                }
            };

            // В случае с просто счетом предусмотрена доп инфа по Средняя прибыль/убыток в валюте счета 
            if (!_isIpamm)
            {
                // Only simple accounts get the deposit-currency average; iPAMM accounts already
                // show deposit-currency values in row 3 under the pips label.
                if (!pdf)
                {
                    // Screen layout: inserted at index 3, before the pips row, so that row moves
                    // to index 4 and the list grows to 8 rows.
                    listItems.Insert(3, new CriterionItemVm
                    {
                        Name = ResourcesReports.ReportsViewModel_AverageTradeByDepositCurrency,
                        ToolTip = ResourcesReports.ReportsViewModel_AverageTradeToolTipByDepositCurrency,
                        Loss = new LossAndProfitVm { Value = isEmpty ? NoValue : Math.Round(ResultReport.AverageLosingTradeByDepositCurrency, 2).ToString(CultureInfo.CurrentCulture) },
                        Profit = new LossAndProfitVm { Value = isEmpty ? NoValue : Math.Round(ResultReport.AverageProfitabilityTradeByDepositCurrency, 2).ToString(CultureInfo.CurrentCulture) }
                    });
                }
                else
                {
                    // PDF layout keeps 7 rows and rewrites row 3 in place under a general label.
                    listItems[3].Name = ResourcesReports.ReportsViewModel_AverageTrade;
                    // Puts the deposit-currency average first, then " / ", then the existing pips
                    // value object turned into a string by concatenation; in empty mode the whole
                    // cell is the placeholder.
                    listItems[3].Profit = new LossAndProfitVm { Value = isEmpty ? NoValue : Math.Round(ResultReport.AverageProfitabilityTradeByDepositCurrency, 2) + " / " + listItems[3].Profit };
                    // Same merge as the profit column, for the losing average.
                    listItems[3].Loss = new LossAndProfitVm { Value = isEmpty ? NoValue : Math.Round(ResultReport.AverageLosingTradeByDepositCurrency, 2) + " / " + listItems[3].Loss };
                }
            }

            // Row count depends on account kind and layout: 7 for iPAMM, 8 for simple on screen, 7
            // for simple in PDF.
            return listItems;
        }

        #endregion

        #region AnaliticalTradeIndicators methods

        /// <summary>
        /// Получить аналитические показатели
        /// </summary>
        /// <param name="isEmpty">Только начало расчетов</param>
        /// <returns>Лист с объектами заполнения</returns>
        private IList<AnaliticalTradeIndicatorsItemsVm> GetAnaliticalTradeIndicators(bool isEmpty = false, bool isPrintMode = false)
        {
            // Заполнение аналитических показателей торгов
            var listItems = new List<AnaliticalTradeIndicatorsItemsVm>
            {
                new AnaliticalTradeIndicatorsItemsVm
                {
                    // Profitability is a decimal, rounded to 5 places for the tooltip band and
                    // shown with 2 decimals; the value tooltip comes from GetProfitabilityString,
                    // e.g. 1.5 gives the average-profitability text.
                    Name = isPrintMode ? ResourcesReports.ReportsViewModel_ResultOfTrade_Profitability_Print
                                      : ResourcesReports.ReportsViewModel_ResultOfTrade_Profitability,
                    Value = isEmpty ? NoValue : decimal.Round(ResultReport.Profitability, 5).ToString("F2", CultureInfo.CurrentCulture),
                    LabelToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_ProfitabilityToolTip,
                    ValueToolTip = isEmpty ? "" : GetProfitabilityString(decimal.Round(ResultReport.Profitability, 5))
                },
                new AnaliticalTradeIndicatorsItemsVm
                {
                    Name = ResourcesReports.ReportsViewModel_ResultOfTrade_RiskAssessment,
                    Value = isEmpty ? NoValue : ResultReport.CountOfAllTrades == 0 ? "-" : GetRiskAssessmentStringValue(ResultReport.RiskAssessment),
                    LabelToolTip = ResourcesReports.ReportsViewModel_ResultOfTrade_RiskAssessmentToolTip,
                    ValueToolTip = isEmpty ? "" : ResultReport.CountOfAllTrades == 0 ? null : GetRiskAssessmentTooltip(ResultReport.RiskAssessment)
                },
                new AnaliticalTradeIndicatorsItemsVm
                {
                    Name = ResourcesReports.ReportsViewModel_SharpeRatio,
                    Value = isEmpty ? NoValue : (double.IsNaN(ResultReport.SharpeRatio) ? "-" : Math.Round(ResultReport.SharpeRatio, 2).ToString("F2", CultureInfo.CurrentCulture)),
                    LabelToolTip = ResourcesReports.ReportsViewModel_SharpeRatioToolTip,
                    ValueToolTip = ResourcesReports.ReportsViewModel_SharpeRatioToolTip
                },
                new AnaliticalTradeIndicatorsItemsVm
                {
                    Name = ResourcesReports.ReportsViewModel_Expectation,
                    Value = isEmpty ? NoValue : decimal.Round(ResultReport.Expectation, 2).ToString("F2", CultureInfo.CurrentCulture),
                    LabelToolTip = ResourcesReports.ReportsViewModel_ExpectationToolTip,
                    ValueToolTip = ResourcesReports.ReportsViewModel_ExpectationToolTip
                },
                new AnaliticalTradeIndicatorsItemsVm
                {
                    Name = string.Format(ResourcesReports.ReportsViewModel_PositiveVariance, "(+)"),
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.PositiveVariance, 2).ToString("F2", CultureInfo.CurrentCulture),
                    LabelToolTip = string.Format(ResourcesReports.ReportsViewModel_VarianceDefToolTip, ResourcesReports.ReportsViewModel_VarianceProfit),
                    ValueToolTip = isEmpty ? "" : GetVarianceStiringValue(ResultReport.PositiveVariance)
                },
                new AnaliticalTradeIndicatorsItemsVm
                {
                    Name = string.Format(ResourcesReports.ReportsViewModel_PositiveVariance, "(-)"),
                    Value = isEmpty ? NoValue : Math.Round(ResultReport.NegativeVariance, 2).ToString("F2", CultureInfo.CurrentCulture),
                    LabelToolTip = string.Format(ResourcesReports.ReportsViewModel_VarianceDefToolTip, ResourcesReports.ReportsViewModel_VarianceLoss),
                    ValueToolTip = isEmpty ? "" : GetVarianceStiringValue(ResultReport.NegativeVariance)
                },
                new AnaliticalTradeIndicatorsItemsVm
                {
                    Name = ResourcesReports.ReportsViewModel_EstimatioAccuracy,
                    Value = isEmpty ? NoValue : ResultReport.CountOfAllTrades == 0 ? "-" : GetEstimationAccuracyStringValue(ResultReport.EstimationAccuracy),
                    LabelToolTip = ResourcesReports.ReportsViewModel_EstimatioAccuracyToolTip,
                    ValueToolTip = isEmpty ? "" : (ResultReport.CountOfAllTrades == 0 ? null : string.Format("{0} {1}", ResourcesReports.ReportsViewModel_EstimatioAccuracy, ResultReport.EstimationAccuracy.ToString("0%")))
                }
            };

            // Always 7 rows; only the profitability label depends on print mode. When the report
            // has no trades, the risk and accuracy rows show "-" with a null tooltip instead of
            // calling their mapping helpers.
            return listItems;
        }

        #endregion

        #region TradingQualityIndicators methods

        /// <summary>
        /// Получить индикаторы торгового качества
        /// </summary>
        /// <returns>Лист с объектами заполнения</returns>
        private IList<TradingQualityIndicatorsItemVm> GetQualTradeIndicators(bool isEmpty = false)
        {
            // Значения общиого времени систематичности, общего времени которое позиции были открыты и значения интенсивности торговли
            var systematicity = isEmpty ? 0.0 : GetAverageTimeHoldingAllPositionsValue(AverageTimeHoldingAllPositions);
            // Each score is 0 in empty mode; otherwise the helpers below scale the raw values to a
            // 0 to 100-style score in steps of 5. The profitability score also falls back to 0
            // when EtallonProfitArray is empty, because the length check is evaluated before the
            // average is divided by Count.
            var tradeItensity = isEmpty ? 0.0 : GetTradeItensityValue(TradeIntensity);
            // Example: EtallonProfitArray {2, 6} averages to 4, and a
            // TradeProfitabilityAllPositions of 3 gives 3 * 100 / 4 = 75.
            var  tradeProfitability = isEmpty || EtallonProfitArray.Count == 0
                ? 0.0
                : GetTradeProfitability(TradeProfitabilityAllPositions, EtallonProfitArray.Sum() / EtallonProfitArray.Count);

            // Заполнение критериев торгов
            var listItems = new List<TradingQualityIndicatorsItemVm>
            {
                new TradingQualityIndicatorsItemVm
                {
                    // The first bar shows the profitability score and the second the holding-time
                    // score (held in the variable named systematicity); each bar gets a fixed
                    // colour, and the (int) cast drops any fraction left after rounding down to a
                    // multiple of 5.
                    Name = ResourcesReports.ReportsViewModel_SystematicTrading,
                    Value = (int)tradeProfitability,
                    LabelToolTip = ResourcesReports.ReportsViewModel_SystematicTrading_Tooltip,
                    ValueToolTip = GetTradingQualityIndicatorLevelTooltip(tradeProfitability),
                    RectangleColor = new SolidColorBrush(Color.FromArgb(255, 177, 124, 254))
                },
                new TradingQualityIndicatorsItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_AverageTimeHoldingOfAllPositions,
                    Value = (int)systematicity,
                    LabelToolTip = ResourcesReports.ReportsViewModel_AverageTimeHoldingOfAllPositions_Tooltip,
                    ValueToolTip = GetTradingQualityIndicatorLevelTooltip(systematicity),
                    RectangleColor = new SolidColorBrush(Color.FromArgb(255, 222, 157, 73))
                },
                new TradingQualityIndicatorsItemVm
                {
                    Name = ResourcesReports.ReportsViewModel_TradeIntensity,
                    Value = (int)tradeItensity,
                    LabelToolTip = ResourcesReports.ReportsViewModel_TradeIntensity_Tooltip,
                    ValueToolTip = GetTradingQualityIndicatorLevelTooltip(tradeItensity),
                    RectangleColor = new SolidColorBrush(Color.FromArgb(255, 78, 194, 255))
                }

            };

            return listItems;
        }

        /// <summary>
        /// Maps profitability to one of four texts: below 1 losing, exactly 1 break-even, above 1
        /// and below 2 average, 2 or more high. These ranges cover every decimal value.
        /// </summary>
        private static string GetProfitabilityString(decimal profitability)
        {
            if (profitability < 1) return ResourcesReports.ReportsViewModel_LosingTrade;
            if (profitability == 1) return ResourcesReports.ReportsViewModel_ZeroProfit;
            if (profitability > 1 && profitability < 2) return ResourcesReports.ReportsViewModel_AverageProfitability;
            if (profitability >= 2) return ResourcesReports.ReportsViewModel_HighProfitability;
            throw new ArgumentException("Wrong profitability value!");
        }

        /// <summary>
        /// Maps the risk enum to its label; WithoutCalculation shares the VeryLow label, and any
        /// other enum value throws.
        /// </summary>
        private static string GetRiskAssessmentStringValue(RiskValue riskValue)
        {
            switch (riskValue)
            {
                case RiskValue.VeryLow:
                case RiskValue.WithoutCalculation:
                    return ResourcesReports.ReportsViewModel_RiskAssessment_VeryLow;
                case RiskValue.Low:
                    return ResourcesReports.ReportsViewModel_RiskAssessment_Low;
                case RiskValue.Average:
                    return ResourcesReports.ReportsViewModel_RiskAssessment_Average;
                case RiskValue.High:
                    return ResourcesReports.ReportsViewModel_RiskAssessment_High;
                case RiskValue.VeryHigh:
                    return ResourcesReports.ReportsViewModel_RiskAssessment_VeryHigh;
                default:
                    throw new Exception("No default value");
            }
        }

        /// <summary>
        /// Supplies the risk tooltip by passing a fixed number per risk level into the PossibleLoss
        /// resource format string; WithoutCalculation uses the same number as VeryLow.
        /// </summary>
        private static string GetRiskAssessmentTooltip(RiskValue riskValue)
        {
            switch (riskValue)
            {
                case RiskValue.VeryLow:
                case RiskValue.WithoutCalculation:
                    return string.Format(ResourcesReports.ReportsViewModel_PossibleLoss, 10);
                case RiskValue.Low:
                    return string.Format(ResourcesReports.ReportsViewModel_PossibleLoss, 25); 
                case RiskValue.Average:
                    return string.Format(ResourcesReports.ReportsViewModel_PossibleLoss, 40); 
                case RiskValue.High:
                    return string.Format(ResourcesReports.ReportsViewModel_PossibleLoss, 60); 
                case RiskValue.VeryHigh:
                    return string.Format(ResourcesReports.ReportsViewModel_PossibleLoss, 100);
                default:
                    throw new Exception("No default value");
            }
        }

        /// <summary>
        /// Expects a fraction in 0 to 1, banded in steps of 0.2 with each lower bound included;
        /// negative values fall into the lowest band, while values above 1.0 or NaN reach the
        /// throw.
        /// </summary>
        private static string GetEstimationAccuracyStringValue(double accuracy)
        {
            if (accuracy < 0.2) return ResourcesReports.ReportsViewModel_VeryLowAccuracy;
            if (accuracy >= 0.2 && accuracy < 0.4) return ResourcesReports.ReportsViewModel_LowAccuracy;
            if (accuracy >= 0.4 && accuracy < 0.6) return ResourcesReports.ReportsViewModel_AverageAccuracy;
            if (accuracy >= 0.6 && accuracy < 0.8) return ResourcesReports.ReportsViewModel_HighAccuracy;
            // The top band includes 1.0 itself, so an exact 100% accuracy is reported as very
            // high.
            if (accuracy >= 0.8 && accuracy <= 1.0) return ResourcesReports.ReportsViewModel_VeryHighAccuracy;
            throw new ArgumentException("Wrong accuracy value!");
        }

        /// <summary>
        /// Bands variance as [0, 0.2), [0.2, 0.5), [0.5, 1.5), [1.5, 3) and 3 or more; any negative
        /// value or NaN matches no band and throws. It is called for both the positive and the
        /// negative variance row.
        /// </summary>
        private static string GetVarianceStiringValue(double variance)
        {
            if (variance >= 0 && variance < 0.2)
                return ResourcesReports.ReportsViewModel_VarianceVeryStable;
            if (variance >= 0.2 && variance < 0.5)
                return ResourcesReports.ReportsViewModel_VarianceStable;
            if (variance >= 0.5 && variance < MaxDealsCount)
                return ResourcesReports.ReportsViewModel_VarianceMiddling;
            if (variance >= MaxDealsCount && variance < 3)
                return ResourcesReports.ReportsViewModel_VarianceAggresively;
            if (variance >= 3)
                return ResourcesReports.ReportsViewModel_VarianceVeryAggressively;
            throw new ArgumentException("Wrong variance value!");
        }

        /// <summary>
        /// Turns deals per day into a score: 0 stays 0, otherwise the value is scaled so 1.5 deals
        /// is 100, floored at 5 and rounded down to a multiple of 5. Example: 0.5 deals gives
        /// 33.33, minus 3.33 gives 30. There is no upper cap, so 2 deals gives 133.33, which rounds
        /// down to 130.
        /// </summary>
        internal double GetTradeItensityValue(double dealsCountPerDay)
        {
            if (Math.Abs(dealsCountPerDay - ZeroValue) < Double.Epsilon)
            {
                return ZeroValue;
            }

            var result = dealsCountPerDay * HundredPercents / MaxDealsCount;
            // Small positive results such as 0.05 deals (3.33) become 5, so any trading activity
            // shows a visible bar.
            if (result <= MinValue)
            {
                return MinValue;
            }

            var modulo = result % MinValue;

            return result - modulo;
        }

        /// <summary>
        /// Scores holding time inversely: 0 hours stays 0, otherwise the score is 100 minus hours
        /// as a percentage of 15, floored at 5 and rounded down to a multiple of 5. Example: 3.5
        /// hours gives 23.33, so 76.67 becomes 75; from 14.25 hours up, the result is 5.
        /// </summary>
        internal double GetAverageTimeHoldingAllPositionsValue(double totalHours)
        {
            if (Math.Abs(totalHours - ZeroValue) < Double.Epsilon)
            {
                return ZeroValue;
            }

            if (Math.Abs(totalHours - ZeroValue) < Double.Epsilon)
            {
                return MinValue;
            }

            // Percentage of the 15-hour limit, e.g. 6 hours gives 40 and a score of 60.
            var temp = totalHours * HundredPercents / MaxHours;
            var result = HundredPercents - temp;
            if (result <= MinValue)
            {
                return MinValue;
            }

            var modulo = result % MinValue;

            return result - modulo;
        }

        /// <summary>
        /// Scores trade profit against the reference average: a zero reference gives 100, otherwise
        /// the ratio times 100 is floored at 5 and rounded down to a multiple of 5. A negative
        /// ratio also becomes 5, and results above 100 are not capped.
        /// </summary>
        internal double GetTradeProfitability(double tradeProf, double etalonProf)
        {
            if (Math.Abs(etalonProf - ZeroValue) < Double.Epsilon)
            {
                return HundredPercents;
            }

            // Example: 3 against 4 gives 75; 1 against 4 gives 25.
            var result = (tradeProf * HundredPercents) / etalonProf;
            if (result <= MinValue)
            {
                return MinValue;
            }

            // The remainder is taken only for results above 5, so it is never negative here.
            var modulo = result % MinValue;

            return result - modulo;
        }

        /// <summary>
        /// Bands a score as low up to 30, average above 30 up to 70, and high above 70; the 0 of
        /// empty mode therefore shows the low-level tooltip.
        /// </summary>
        private string GetTradingQualityIndicatorLevelTooltip(double value)
        {
            if (value <= 30)
            {
                return ResourcesReports.ReportsViewModel_TradingQualityIndicator_LowLevel;
            }
            if (value > 30 && value <= 70)
            {
                return ResourcesReports.ReportsViewModel_TradingQualityIndicator_AverageLevel;
            }
            return ResourcesReports.ReportsViewModel_TradingQualityIndicator_HighLevel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Заполнение данных
        /// </summary>
        /// <param name="initDeposit">Начальный депозит</param>
        /// <param name="isIpamm">True - ipamm счет, false - simple счет</param>
        /// <param name="valueFormat">Формат цифрового отображения</param>
        public void FillData(decimal initDeposit, bool isIpamm, string valueFormat)
        {
            // Base-class overload given the initial deposit; it runs before the account kind and
            // format are stored.
            FillData(initDeposit);
            // Must be stored before the builders run, since they read _isIpamm and _numberFormat
            // when building the rows.
            _isIpamm = isIpamm;
            _numberFormat = valueFormat;
            // Assigns the lists without raising change notifications; the view learns of them
            // through RefreshData or ReinitProperties.
            ResultOfTrade = GetResultOfTrade();
            Criterion = GetCriterion();
            AnaliticalTradeIndicators = GetAnaliticalTradeIndicators();
            // Simple accounts skip the quality bars, so TradingQualityIndicators keeps its
            // previous value.
            if (_isIpamm) TradingQualityIndicators = GetQualTradeIndicators();
        }

        /// <summary>
        /// Does not rebuild any list; it runs the base refresh and then announces all four lists so
        /// bound views re-read them.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
            UpdateView();
        }

        /// <summary>
        /// Обновить только данные индикаторов торгового качества
        /// Необходимо для корректной работы прогресс бара, так как его обновление слишком ресурсоемко
        /// Прогресс бары будут застывать
        /// </summary>
        public void UpdateTradingQualityIndicators()
        {
            // Queued asynchronously on the WPF dispatcher, so the caller returns before the
            // rebuild runs and the scores are read from the internal values as they are at that
            // later moment.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // Builds non-empty scores whatever the account kind, and raises notification
                    // only for this one list.
                    TradingQualityIndicators = GetQualTradeIndicators();
                    OnPropertyChanged("TradingQualityIndicators");
                }));

        }

        /// <summary>
        /// Raises change notification for all four lists even when TradingQualityIndicators was not
        /// rebuilt.
        /// </summary>
        private void UpdateView()
        {
            OnPropertyChanged("ResultOfTrade");
            OnPropertyChanged("Criterion");
            OnPropertyChanged("AnaliticalTradeIndicators");
            OnPropertyChanged("TradingQualityIndicators");
        }

        /// <summary>
        /// Resets the screen to placeholders: every value reads "- -" and ResultReport is not
        /// touched, so this works before any report exists.
        /// </summary>
        public override void ClearAll()
        {
            base.ClearAll();
            ResultOfTrade = GetResultOfTrade(true);
            Criterion = GetCriterion(true);
            AnaliticalTradeIndicators = GetAnaliticalTradeIndicators(true);
            // Empty quality scores are all 0 with the low-level tooltip; simple accounts keep
            // their previous list.
            if (_isIpamm) TradingQualityIndicators = GetQualTradeIndicators(true);
            UpdateView();
        }

        /// <summary>
        /// Очистить индикаторы торгового качества
        /// </summary>
        public void ClearQualTradeIndicators()
        {
            // Same dispatcher queuing as UpdateTradingQualityIndicators, but builds the empty 0
            // scores.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    TradingQualityIndicators = GetQualTradeIndicators(true);
                    OnPropertyChanged("TradingQualityIndicators");
                }));
        }

        /// <summary>
        /// Replaces each list with a new List holding the same row objects, giving bindings a new
        /// reference without rebuilding rows. The null check on ResultOfTrade stands for all three
        /// lists, since FillData and ClearAll assign them together.
        /// </summary>
        protected override void ReinitProperties()
        {
            if (ResultOfTrade == null) return;
            var temp = ResultOfTrade;
            ResultOfTrade = new List<ResultOfTradeVm>(temp);
            var temp1 = Criterion;
            Criterion = new List<CriterionItemVm>(temp1);
            var temp2 = AnaliticalTradeIndicators;
            AnaliticalTradeIndicators = new List<AnaliticalTradeIndicatorsItemsVm>(temp2);
            // Quality bars are rebuilt from the current internal values rather than copied, and
            // only for iPAMM accounts.
            if (_isIpamm)
                TradingQualityIndicators = GetQualTradeIndicators();
        }

        #endregion
    }
}
