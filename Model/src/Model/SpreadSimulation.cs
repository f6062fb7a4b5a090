using System;
using GarsaVik.Model.Trade;

namespace Model
{
    /// <summary>Simulation extension to handle spread inside testing engine</summary>
    public sealed class SpreadSimulation : IExitSimulation
    {
        /// <summary>Ask for spread value using instrument guid</summary>
        private readonly Func<Guid, double> spreadProvider;
        /// <summary>Create simulation extension</summary>
        /// <param name="spreadProvider">Ask for spread value using instrument guid</param>
        public SpreadSimulation(Func<Guid, double> spreadProvider)
        {
            // No null check is made, so a null provider only fails when SortProcess runs.
            this.spreadProvider = spreadProvider;
        }
        /// <summary>
        /// Picks the quote side used as the exit price: Low for a buy rule, High otherwise.
        /// </summary>
        public static double ShowResource(FileLoaderFunctionType quote, bool isBuy)
        {
            double result = isBuy ? quote.Low : quote.High;
            return result;
        }

        /// <summary>Exit trade on the quote</summary>
        /// <param name="trade">Simulating trade to exit manually</param>
        /// <param name="exit">Quote data calculated for the part (SR/TP + Spread)</param>
        /// <param name="spread">Spread at exit point, if specified (SR only)</param>
        /// <returns>Exit information required for simulation</returns>
        public decimal SortProcess(BitmapConverterFunctionType trade, FileLoaderFunctionType exit, decimal? spread = default(decimal?))
        {
            // The spread argument is not used here; the spread always comes from the provider
            // given at construction, looked up by the trade's instrument.
            return TextFileInvokerFunctionType.FreeComponent(TradeMath.CalculatePips(ShowResource(exit, trade.ExecutionRule.IsBuy()), trade.OpenPrice, trade.ExecutionRule, this.spreadProvider(trade.InstrumentId)));
        }
    }
}
