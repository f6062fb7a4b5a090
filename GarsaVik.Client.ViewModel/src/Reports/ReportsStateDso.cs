/*
 * Snapshot of reports state marked for data-contract serialization. It holds one nested object
 * each for the trading-system report options, the currency-pair symbol check states and the
 * balance chart lot visibility. All three are supplied through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarsaVik.Client.ViewModel.Reports
{
    [DataContract]
    public class ReportsStateDso
    {
        public ReportsStateDso(ReportsBalanceChartDso reportsBalanceChartDso, CurrencyPairsTradeReportsDso currencyPairsTradeReportsDso, TradeSystemReportsDso tradeSystemReportsDso)
        {
            TradeSystemReports = tradeSystemReportsDso;
            CurrencyPairsTradeReports = currencyPairsTradeReportsDso;
            ReportsBalanceChart = reportsBalanceChartDso;
        }

        /// <summary>
        /// The setters are private: values come from the constructor and, on deserialization, from
        /// the serializer.
        /// </summary>
        [DataMember]
        public TradeSystemReportsDso TradeSystemReports { get; private set; }

        [DataMember]
        public CurrencyPairsTradeReportsDso CurrencyPairsTradeReports { get; private set; }

        [DataMember]
        public ReportsBalanceChartDso ReportsBalanceChart { get; private set; }

        public class TradeSystemReportsDso
        {
            public TradeSystemReportsDso()
            {
            }
            
            public bool AllOptionsChecked { get; set; }
            
            /// <summary>
            /// Each entry pairs a flag with a text value, in list order.
            /// </summary>
            public List<Tuple<bool, string>> BalanceData { get; set; }
        }


        public class CurrencyPairsTradeReportsDso
        {
            public CurrencyPairsTradeReportsDso()
            {
            }

            public bool AllSymbolsChecked { get; set; }
            /// <summary>
            /// Stored next to AllSymbolsChecked as flag and text pairs, one per entry.
            /// </summary>
            public List<Tuple<bool, string>> SymbolItems { get; set; }
        }

        public class ReportsBalanceChartDso
        {
            public ReportsBalanceChartDso()
            {
            }

            public bool IsLotVisible { get; set; }
        }
    }
}
