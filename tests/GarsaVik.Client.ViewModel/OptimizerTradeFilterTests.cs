using GarsaVik.Client.ViewModel.Optimization;
using GarsaVik.Model.Client.Development.Testing;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>The optimizer's trade filter as the host composes its context (root[61]).</summary>
    public class OptimizerTradeFilterTests
    {
        [Fact]
        public void TheOptimizerStartsAllowingBothDirectionsLikeTheTester()
        {
            IOptimizationContext optimization = new OptimizationContext();
            // The order windows allow a direction whose flag the filter holds (OpenOrderViewModel).
            Assert.Equal(PositionTradeFilter.Buy, optimization.PositionTradeFilter & PositionTradeFilter.Buy);
            Assert.Equal(PositionTradeFilter.Sell, optimization.PositionTradeFilter & PositionTradeFilter.Sell);
        }
    }
}
