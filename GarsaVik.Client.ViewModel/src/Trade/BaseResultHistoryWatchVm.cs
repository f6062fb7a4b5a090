/*
 * Abstract base for one row of trade or transfer history. It implements IPositionBase, so report
 * and balance code can handle rows as positions. Identity, number, creation date, profit,
 * instrument and strategy are fixed in the constructor. Trade details have protected setters for
 * subclasses to fill. Margin is the only property with a public setter.
 */
namespace GarsaVik.Client.ViewModel.Trade
{
    using System;
    using System.Globalization;
    using global::Model;
    using GarsaVik.Client.LayoutControls.Models;
    using GarsaVik.Client.ViewModel.Market;
    using GarsaVik.Client.ViewModel.Reports;
    using GarsaVik.Model.Trade;

    public abstract class BaseResultHistoryWatchVm : ViewModelBase, IReportPositionVm, IPositionBase
    {
        private readonly string _comment;
        private readonly Guid _instrumentId;
        /// <summary>
        /// Each subclass supplies its own text; MoneyTransferLogVm returns its transaction type
        /// name.
        /// </summary>
        public abstract string ExecutionRuleInfo { get; }

        protected BaseResultHistoryWatchVm(Guid id, int number, int? pnumber, DateTime created, string comment, decimal profit, Guid instrumentId, Guid? strategyId)
        {
            ID = id;
            Number = number;
			PNumber = pnumber;
            _comment = comment;
            DateCreated = created;
            Profit = profit;
            _instrumentId = instrumentId;
            StrategyId = strategyId;
        }

        public Guid ID
        {
            get;
            private set;
        }

        public int Number
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null unless a subclass sets it.
        /// </summary>
        public int? MagicNumber
        {
            get;
            protected set;
        }

        public Guid InstrumentId
        {
            get
            {
                return _instrumentId;
            }
        }

		public string PartiallyNumber
		{
			get
			{
				// Number 15 with PNumber 2 gives "15 / 2". Without PNumber the result is "15",
				// formatted with the invariant culture.
				return PNumber.HasValue ? string.Format("{0} / {1}", Number, PNumber.Value) : Number.ToString(CultureInfo.InvariantCulture);
			}
		}

        public int? PNumber
        {
            get;
            private set;
        }

        public ExecutionRule ExecutionRule
        {
            get;
            protected set;
        }

        public DateTime DateCreated
        {
            get;
            private set;
        }

        public decimal Profit
        {
            get;
            private set;
        }

        public decimal Lots
        {
            get;
            protected set;
        }

        public MergeableString LotsFormatted
        {
            get;
            protected set;
        }

        public double ClosePrice
        {
            get;
            protected set;
        }

        public double OpenPrice
        {
            get;
            protected set;
        }

        public decimal Comission
        {
            get;
            protected set;
        }

        public double StopLoss
        {
            get;
            protected set;
        }

        public double TakeProfit
        {
            get;
            protected set;
        }

        public double AskedStopLoss
        {
            get;
            protected set;
        }

        public double AskedTakeProfit
        {
            get;
            protected set;
        }

        public decimal OverNight
        {
            get;
            protected set;
        }

        public bool IsActive
        {
            // Derived from ExecutionRule on every read, so a subclass must set ExecutionRule for
            // this value to mean anything.
            get { return !ExecutionRule.IsPending(); }
        }

        public string Comment
        {
            get
            {
                // A null comment is shown as an empty string.
                return _comment ?? "";
            }
        }

        public virtual InstrumentVm InstrumentVm
        {
            get
            { 
                // Unless overridden, every row reports the instrument returned by
                // InstrumentVm.GetEmpty.
                return InstrumentVm.GetEmpty(); 
            }
        }

        /// <summary>
        /// Virtual so that subclasses can derive it. MoneyTransferLogVm returns the creation date.
        /// </summary>
        public virtual DateTime DateClosed
        {
            get;
            protected set;
        }

        public int Pips
        {
            get;
            protected set;
        }

        public decimal Margin
        {
            get;
            set;
        }

        public Guid? StrategyId { get; private set; }
    }
}
