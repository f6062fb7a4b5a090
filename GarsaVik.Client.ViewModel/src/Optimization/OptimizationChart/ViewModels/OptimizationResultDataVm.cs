/*
 * Exposes one optimization result for display by wrapping it and passing every read-only property
 * straight through to the matching member of the wrapped result.
 */
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Settings;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.ProgramSettings;
using GarsaVik.Model;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Trade;

namespace GarsaVik.Client.ViewModel.Optimization.OptimizationChart.ViewModels
{
    public class OptimizationResultDataVm
    {
        /// <summary>
        /// Assigned only in the constructor; each property reads through it on every access, so
        /// nothing is cached here.
        /// </summary>
        private OptimizationResultData _data;

        public OptimizationResultDataVm(OptimizationResultData data)
        {
            _data = data;
        }

        /// <summary>
        /// The iteration number and deal count are unsigned, so they can never be negative.
        /// </summary>
        public uint IterationNumber { get { return _data.IterationNumber; } }
        public uint DealsCount { get { return _data.DealsCount; } }
        public decimal Profit { get { return _data.Profit; } }
        public decimal DrawdownCurrency { get { return _data.DrawdownCurrency; } }
        public decimal DrawdownPercent { get { return _data.DrawdownPercent; } }
        public decimal Profitability { get { return _data.Profitability; } }
        public decimal MathExpectation { get { return _data.MathExpectation; } }
        public decimal CoefficientOfTrust { get { return _data.CoefficientOfTrust; } }
        public GarsaVik.Model.Programming.Parameter[] OptimizedParameters { get { return _data.OptimizedParameters; } }
        public string BaseCurrencySymbol { get { return _data.BaseCurrencySymbol; } }
    }
}
