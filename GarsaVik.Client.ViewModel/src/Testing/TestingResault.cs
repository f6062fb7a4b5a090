/*
 * Bundles the identity, caption, strategy, account, modeling type, time range and the position and
 * trade processors of one tester run into a single mutable value that is passed around whole.
 */
using System;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Testing
{
    /// <summary>
    /// Summary of one tester run. Being a struct, every copy carries its own field values.
    /// </summary>
    public struct TestingResault
    {
        /// <summary>
        /// The chained this() zero-initializes every auto-property backing field first, which older
        /// C# requires before a struct constructor may assign through property setters.
        /// </summary>
        public TestingResault(
            Guid environmentId,
            string caption,
            IClientHistoryPositionProcessor positionProcessor,
            IClientTradeProcessor tradeProcessor,
            string strategyName,
            DateTime from,
            DateTime to, 
            string modelingType,
            string accountNumber
            )
            : this()
        {
            EnvironmentId = environmentId;
            Caption = caption;
            PositionProcessor = positionProcessor;
            TradeProcessor = tradeProcessor;
            StrategyName = strategyName;
            From = from;
            To = to;
            ModelingType = modelingType;
            AccountNumber = accountNumber;
        }

        public Guid EnvironmentId { get; set; }
        public string Caption { get; set; }
        public string StrategyName { get; set; }
        public string ModelingType { get; set; }
        public string AccountNumber { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        /// <summary>
        /// The two processor properties hold references, so copies of the struct still share the
        /// same processor objects.
        /// </summary>
        public IClientHistoryPositionProcessor PositionProcessor { get; set; }
        public IClientTradeProcessor TradeProcessor { get; set; }
    }
}
