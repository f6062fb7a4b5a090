using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Reports;

namespace Model.Client
{
    /// <summary>
    /// The expectation of the deals (their average result) and the risk of the trading: how much of
    /// the initial balance the worst fall of the results took (up to 10, 25, 40 or 60 per cent, or
    /// more). A negative expectation makes the risk at least high.
    /// </summary>
    internal static class PcitureFunctionType
    {
        internal static decimal DisconnectPciture(IEnumerable<BitmapConverterFunctionType> deals)
        {
            var list = deals.ToList();
            return list.Count == 0 ? 0 : list.Average(d => d.Profit);
        }

        internal static RiskValue ExtractMethod(IEnumerable<BitmapConverterFunctionType> deals, decimal expectation, decimal initialBalance)
        {
            var list = deals.OrderBy(d => d.DateClosed).ToList();
            if (list.Count == 0 || initialBalance <= 0)
                return RiskValue.WithoutCalculation;

            decimal result = 0, peak = 0, fall = 0;
            foreach (var deal in list)
            {
                result += deal.Profit;
                peak = System.Math.Max(peak, result);
                fall = System.Math.Max(fall, peak - result);
            }

            var loss = fall / initialBalance * 100;
            var risk = loss <= 10 ? RiskValue.VeryLow
                : loss <= 25 ? RiskValue.Low
                : loss <= 40 ? RiskValue.Average
                : loss <= 60 ? RiskValue.High
                : RiskValue.VeryHigh;
            return expectation < 0 && risk < RiskValue.High ? RiskValue.High : risk;
        }
    }
}
