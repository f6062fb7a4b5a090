using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming;
using System;

namespace GarsaVik.Client.ViewModel.Optimization
{
    /// <summary>
    /// Provides data for optimization result row.
    /// </summary>
    public class OptimizationResultData
    {
        /// <summary>
        /// One row of optimization output: the strategy, the iteration that produced it, its
        /// trading statistics and the parameter values used.
        /// </summary>
        public OptimizationResultData()
        {
        }

        #region properties

        /// <summary>
        /// Gets id of the strategy.
        /// </summary>
        public Guid StrategyId { get; set; }

        /// <summary>
        /// Gets a number of the iteration.
        /// </summary>
        public uint IterationNumber { get; set; }

        /// <summary>
        /// Gets a deals count.
        /// </summary>
        public uint DealsCount { get; set; }

        /// <summary>
        /// Gets a profit.
        /// </summary>
        public decimal Profit { get; set; }

        /// <summary>
        /// Gets a drawdown in currency.
        /// </summary>
        public decimal DrawdownCurrency { get; set; }

        /// <summary>
        /// Gets a drawdown in percents.
        /// </summary>
        public decimal DrawdownPercent { get; set; }

        /// <summary>
        /// Gets a profitabilit.
        /// </summary>
        public decimal Profitability { get; set; }

        /// <summary>
        /// Gets a math expectation.
        /// </summary>
        public decimal MathExpectation { get; set; }

        /// <summary>
        /// Gets a coefficient of trust.
        /// </summary>
        public decimal CoefficientOfTrust { get; set; }

        /// <summary>
        /// Gets a state of the parameters set.
        /// </summary>
        public ParameterSetState ParameterSetState { get; set; }

        /// <summary>
        /// gets an array of the optimized parameters.
        /// </summary>
        public Parameter[] OptimizedParameters { get; set; }

        /// <summary>
        /// Only code in this assembly can set the currency symbol.
        /// </summary>
        public string BaseCurrencySymbol { get; internal set; }

        #endregion
    }
}
