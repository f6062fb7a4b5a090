/*
 * Builds the view model for a profitability bar chart. FillData hands the report positions and the
 * initial deposit to ProfitabilityCalculator, which splits them into positive and negative bar
 * groups and returns axis settings; the settings are copied into properties, and each bar is
 * wrapped in a ProfitabilityItemVm that carries a tooltip view model. The setters are private and
 * raise no change notifications themselves. The view sees new values only when UpdateView runs,
 * through RefreshData or ClearAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Reports.Profitability
{
    public sealed class ProfitabilityChartVm : TradeReportsBaseVm
    {
        private readonly ReportsPositionsManager _reportsPositionsManager;

        /// <summary>
        /// Starts with a unit bar width and unit axis spacings; the min, max and precision values
        /// stay at zero until FillData or ClearAll sets them.
        /// </summary>
        public ProfitabilityChartVm(ReportsPositionsManager reportsPositionsManager)
        {
            _reportsPositionsManager = reportsPositionsManager;
            BarWidth = 1;
            BarsGridAxisXSpacing = 1;
            BarsGridAxisYSpacing = 1;
        }

        public IEnumerable<ProfitabilityItemVm> BarsDataPositive { get; private set; }

        public IEnumerable<ProfitabilityItemVm> BarsDataNegative { get; private set; }

        public double BarWidth { get; private set; }

        public string BarsGridAxisXLabelEndText { get; private set; }

        public double BarsGridAxisYMin { get; private set; }

        public double BarsGridAxisYPrecision { get; private set; }

        public double BarsGridAxisYMax { get; private set; }

        public double BarsGridAxisYSpacing { get; private set; }

        public double BarsGridAxisXMin { get; private set; }

        public double BarsGridAxisXMax { get; private set; }

        public double BarsGridAxisXPrecision { get; private set; }

        public double BarsGridAxisXSpacing { get; private set; }

        /// <summary>
        /// Calls the base single-argument overload first, then computes the bars. The explicit cast
        /// below requires CleanReportPositions to be an ICollection&lt;ReportPosition&gt; at
        /// runtime; otherwise it throws InvalidCastException.
        /// </summary>
        public void FillData(decimal initDeposit, string valueFormat)
        {
            FillData(initDeposit);

            IList<ProfitabilityBarItem> positive, negative;
            ProfitabilityChartSettings profitabilityChartSettings;
            ProfitabilityCalculator.SplitByProfitability<ReportPosition>((ICollection<ReportPosition>)_reportsPositionsManager.CleanReportPositions, initDeposit, out positive, out negative, out profitabilityChartSettings);
            InitChartSettings(profitabilityChartSettings);

            // Each list is sized to its bar count. Every bar gets the same valueFormat, which ends
            // up as the format string of its tooltip.
            var positiveItems = new List<ProfitabilityItemVm>(positive.Count);
            var negativeItems = new List<ProfitabilityItemVm>(negative.Count);
            foreach (var item in positive)
            {
                positiveItems.Add(new ProfitabilityItemVm(item, valueFormat));
            }
            foreach (var item in negative)
            {
                negativeItems.Add(new ProfitabilityItemVm(item, valueFormat));
            }
            BarsDataPositive = positiveItems;
            BarsDataNegative = negativeItems;
        }

        /// <summary>
        /// Copies all nine numeric axis values from the calculator's settings. The X label end text
        /// is always the localized hours resource, whatever the settings hold.
        /// </summary>
        private void InitChartSettings(ProfitabilityChartSettings profitabilityChartSettings)
        {
            BarWidth = profitabilityChartSettings.BarWidth;
            BarsGridAxisXPrecision = profitabilityChartSettings.BarsGridAxisXPrecision;
            BarsGridAxisXSpacing = profitabilityChartSettings.BarsGridAxisXSpacing;
            BarsGridAxisXMin = profitabilityChartSettings.BarsGridAxisXMin;
            BarsGridAxisXMax = profitabilityChartSettings.BarsGridAxisXMax;
            BarsGridAxisYPrecision = profitabilityChartSettings.BarsGridAxisYPrecision;
            BarsGridAxisYSpacing = profitabilityChartSettings.BarsGridAxisYSpacing;
            BarsGridAxisYMin = profitabilityChartSettings.BarsGridAxisYMin;
            BarsGridAxisYMax = profitabilityChartSettings.BarsGridAxisYMax;
            BarsGridAxisXLabelEndText = ResourcesReports.ReportsViewModel_Hours;
        }

        /// <summary>
        /// Base refresh runs first, then every chart property is announced so the bindings reread
        /// what FillData stored.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
            UpdateView();
        }

        /// <summary>
        /// Notifies by string name, so each literal must match its property name exactly or that
        /// binding silently stays stale. The list covers all ten axis and bar properties plus both
        /// data sequences.
        /// </summary>
        private void UpdateView()
        {
            OnPropertyChanged("BarWidth");
            OnPropertyChanged("BarsGridAxisXPrecision");
            OnPropertyChanged("BarsGridAxisXSpacing");
            OnPropertyChanged("BarsGridAxisXMin");
            OnPropertyChanged("BarsGridAxisXMax");
            OnPropertyChanged("BarsGridAxisXLabelEndText");
            OnPropertyChanged("BarsGridAxisYMin");
            OnPropertyChanged("BarsGridAxisYMax");
            OnPropertyChanged("BarsGridAxisYSpacing");
            OnPropertyChanged("BarsGridAxisYPrecision");
            OnPropertyChanged("BarsDataPositive");
            OnPropertyChanged("BarsDataNegative");
        }

        /// <summary>
        /// Resets to an empty chart. The Y range of -1 to 1 keeps a nonzero span with no data, and
        /// the view is notified at once.
        /// </summary>
        public override void ClearAll()
        {
            BarWidth = 1;
            BarsGridAxisXPrecision = 0;
            BarsGridAxisXSpacing = 1;
            BarsGridAxisXMin = 0;
            BarsGridAxisXMax = 0;
            BarsGridAxisXLabelEndText = null;
            BarsGridAxisYMin = -1;
            BarsGridAxisYMax = 1;
            BarsGridAxisYSpacing = 1;
            BarsGridAxisYPrecision = 0;
            BarsDataPositive = null;
            BarsDataNegative = null;
            UpdateView();
        }

        /// <summary>
        /// Replaces both sequences with new List instances holding the same item objects, so
        /// bindings receive new references. new List(null) throws ArgumentNullException, so this
        /// needs FillData to have run since the last ClearAll.
        /// </summary>
        protected override void ReinitProperties()
        {
            var positive = BarsDataPositive;
            BarsDataPositive = new List<ProfitabilityItemVm>(positive);
            var negative = BarsDataNegative;
            BarsDataNegative = new List<ProfitabilityItemVm>(negative);
        }
    }

    public sealed class ProfitabilityItemVm : ViewModelBase<ProfitabilityBarItem>
    {
        /// <summary>
        /// The tooltip is built from Model.Data, the group statistics behind this bar, using the
        /// chart's value format.
        /// </summary>
        public ProfitabilityItemVm(ProfitabilityBarItem model, DomainEventManager domainEventManager, string valueFormat)
            : base(model, domainEventManager)
        {
            ToolTip = new ProfitabilityToolTipItemVm(Model.Data, valueFormat);
        }

        /// <summary>
        /// Passes null as the event manager.
        /// </summary>
        public ProfitabilityItemVm(ProfitabilityBarItem model, string valueFormat)
            : this(model, null, valueFormat)
        {
        }

        public double Argument
        {
            // The bar's position on the X axis; Value below is the bar's height.
            get { return Model.Argument; }
        }

        public decimal Value
        {
            get { return Model.Data.Value; }
        }

        public ProfitabilityToolTipItemVm ToolTip { get; private set; }
    }

    public sealed class ProfitabilityToolTipItemVm : ViewModelBase<ProfitabilityGroupInfo>
    {
        /// <summary>
        /// IsIpamm is a static field, so setting it switches the unit text for every tooltip
        /// instance at once.
        /// </summary>
        private const string Usd = "USD";
        private const string Pips = "pips";
        public static bool IsIpamm;

        /// <summary>
        /// Falls back to the "n2" format when none is given.
        /// </summary>
        public ProfitabilityToolTipItemVm(ProfitabilityGroupInfo model) :
                this(model, "n2")
        {
        }

        public ProfitabilityToolTipItemVm(ProfitabilityGroupInfo model, string valueStringFormat)
            : base(model)
        {
            ValueStringFormat = valueStringFormat;
        }

        public TimeSpan? TimeMin
        {
            get { return Model.TimeMin; }
        }

        public TimeSpan? TimeMax
        {
            get { return Model.TimeMax; }
        }

        public int DealsCount
        {
            get { return Model.DealsCount; }
        }

        public decimal MaxProfit
        {
            get { return Model.MaxProfit; }
        }

        public decimal MaxProfitPercent
        {
            // Scales the stored fraction to a percentage, e.g. 0.125 becomes 12.5; the other two
            // percent properties do the same.
            get { return Model.MaxProfitPercent * 100; }
        }

        public decimal AverageProfit
        {
            get { return Model.AverageProfit; }
        }

        public decimal AverageProfitPercent
        {
            get { return Model.AverageProfitPercent * 100; }
        }

        public decimal MinProfit
        {
            get { return Model.MinProfit; }
        }

        public decimal MinProfitPercent
        {
            get { return Model.MinProfitPercent * 100; }
        }

        public string ValueStringFormat { get; private set; }

        public string AdditionalPartOfProfitabilityTooltip
        {
            // Reads the static flag on each get; already bound tooltips only show a changed unit
            // when they are read again.
            get { return IsIpamm ? Pips : Usd; }
        }
    }
}
