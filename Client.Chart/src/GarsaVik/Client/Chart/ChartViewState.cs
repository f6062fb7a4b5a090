using System;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Chart
{
    /// <summary>
    /// The saved state of one chart view in the workspace: which chart it shows and how it is
    /// scaled and drawn. ActionTree reads and writes it as the view's properties.
    /// </summary>
    [DataContract]
    public sealed class ChartViewState : ViewStateBase
    {
        public ChartViewState(string caption)
            : base(caption)
        {
            EndShift = true;
            ShowPositions = true;
            ShowPositionsHistory = true;
            EndMarkerPos = 0.9;
        }

        [DataMember]
        public Guid ChartId { get; set; }

        public new string Caption
        {
            get { return base.Caption; }
            set { base.Caption = value; }
        }

        [DataMember] public double ScaleX { get; set; }
        [DataMember] public double ScaleY { get; set; }
        [DataMember] public double ShiftX { get; set; }
        [DataMember] public double ShiftY { get; set; }
        [DataMember] public bool ScaleInitialized { get; set; }
        [DataMember] public bool Autoscale { get; set; }
        [DataMember] public bool Autoscroll { get; set; }
        [DataMember] public bool EndShift { get; set; }
        [DataMember] public bool ShowPositions { get; set; }
        [DataMember] public bool ShowPositionsHistory { get; set; }
        [DataMember] public bool ShowVolumes { get; set; }
        [DataMember] public bool ShowAskBidPrice { get; set; }
        [DataMember] public bool ShowDays { get; set; }
        [DataMember] public double EndMarkerPos { get; set; }
        [DataMember] public int GridStyle { get; set; }
        [DataMember] public int RatesDrawStyle { get; set; }
        [DataMember] public double[] SectionsRelativeHeights { get; set; }
        [DataMember] public bool ShowTradeSystemsPositions { get; set; }
        [DataMember] public bool ShowIPammStoploss { get; set; }
        [DataMember] public bool ShowTradeSystemsManagement { get; set; }

        /// <summary>
        /// The view that shows this state, once one is linked by LoadAddin.
        /// </summary>
        public ChartView View { get; private set; }

        public bool HasView
        {
            get { return View != null; }
        }

        public IChartViewManager ViewManager
        {
            get { return View == null ? null : View.ViewManager; }
        }

        public override FrameworkElement Control
        {
            get { return View as FrameworkElement; }
        }

        public void LoadAddin(ChartView view)
        {
            View = view;
        }
    }
}
