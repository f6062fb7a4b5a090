/*
 * Persists and restores the chart toolbar's state around a chart view manager of type
 * TChartViewManager, which is imported through MEF. OnSerializing snapshots the manager's time
 * frames, as name and checked pairs, and the selected indices of six toolbar groups into
 * DataMember fields. On the first read of Control, those fields are pushed back into the manager,
 * and an ATSDextralToolBarView is built over the manager and cached. The view and the saved state
 * both go through the same manager instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Windows;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Contracts.TimeFrameControl;
using GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSDextralToolBar.Views;
using Client.Components;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.Contracts;


namespace GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSDextralToolBar.Models
{
    /// <summary>
    /// The generic parameter lets one model serve any IChartViewManager export. The import contract
    /// follows the closed type.
    /// </summary>
    [DataContract]
    public class ATSDextralToolBarModel<TChartViewManager> : ViewStateBase where TChartViewManager : IChartViewManager
    {

        #region DialogTags

        /// <summary>
        /// Name and checked pairs copied from the manager. This stays null until a snapshot has
        /// been taken or a saved state provides one.
        /// </summary>
        [DataMember]
        private ICollection<TimeFrameItemModel> _timeFrameStatesCollection;
        /// <summary>
        /// Saved selections for the lines, shapes, zoom, Fibonacci, scale-mode and bar-style
        /// groups. Each value is 0 when no state was saved.
        /// </summary>
        [DataMember]
        private int _linesGroupSelectedIndex;
        [DataMember]
        private int _shapesGroupSelectedIndex;
        [DataMember]
        private int _zoomGroupSelectedIndex;
        [DataMember]
        private int _fibonacciGroupSelectedIndex;
        [DataMember]
        private int _scaleModeGroupSelectedIndex;
        [DataMember]
        private int _barStyleGroupSelectedIndex;


        #endregion

        #region Fields

        private FrameworkElement _control;

        #endregion

        #region Imports

        /// <summary>
        /// Holds the imported manager. Both Control and OnSerializing read it, so it must be
        /// composed first.
        /// </summary>
        private TChartViewManager chartViewManager;
        private IMefHost _mefHost;

        #endregion

        #region Constructors

        public ATSDextralToolBarModel()
            : base(AddinSettings.StaticGuid)
        {
        }

        #endregion

        #region MEF ImportTags

        [Import]
        private TChartViewManager ChartViewManager
        {
            set { chartViewManager = value; }
            get { return chartViewManager; }
        }

        [Import]
        private IMefHost MefHost
        {
            set { _mefHost = value; }
            get { return _mefHost; }
        }

        #endregion


        #region IAtsDextralToolBar Members

        public override FrameworkElement Control
        {
            get
            {
                // Saved state is applied only while the control is still unbuilt. After that the
                // cached view is returned and the fields are not reapplied.
                if (_control == null)
                {
                    // When no time frames were saved, the manager's existing TimeFrames list is
                    // left as it is.
                    if (_timeFrameStatesCollection != null)
                    {
                        // A new collection replaces the manager's list. For example, saved pairs
                        // ("H1", true) and ("D1", false) become two ChartTimeFrame entries in the
                        // same order.
                        var timeFrames = new ObservableCollection<ChartTimeFrame>();
                        foreach (var timeFrameItemModel in _timeFrameStatesCollection)
                        {
                            timeFrames.Add(new ChartTimeFrame(timeFrameItemModel.Name, timeFrameItemModel.IsChecked));
                        }
                        ChartViewManager.TimeFrames = timeFrames;
                    }

                    // The indices are assigned unconditionally, so a state without saved values
                    // sets every group to 0.
                    ChartViewManager.LinesGroupSelectedIndex = _linesGroupSelectedIndex;
                    ChartViewManager.ShapesGroupSelectedIndex = _shapesGroupSelectedIndex;
                    ChartViewManager.ZoomGroupSelectedIndex = _zoomGroupSelectedIndex;
                    ChartViewManager.FibonacciGroupSelectedIndex = _fibonacciGroupSelectedIndex;
                    ChartViewManager.ScaleModeGroupSelectedIndex = _scaleModeGroupSelectedIndex;
                    ChartViewManager.BarStyleGroupSelectedIndex = _barStyleGroupSelectedIndex;

                    // The view is bound to the manager itself and not to this model.
                    _control = new ATSDextralToolBarView(ChartViewManager);
                }
                return _control;
            }
        }

        #endregion

        /// <summary>
        /// Runs before the serializer writes the fields, so the saved state matches the manager's
        /// current selections. It iterates ChartViewManager.TimeFrames, so that list must not be
        /// null.
        /// </summary>
        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            // Each save builds a new snapshot, replacing the previous one rather than appending to
            // it.
            _timeFrameStatesCollection = new ObservableCollection<TimeFrameItemModel>();
            foreach (var timeFrame in ChartViewManager.TimeFrames)
            {
                _timeFrameStatesCollection.Add(new TimeFrameItemModel(timeFrame.Name, timeFrame.IsChecked));
            }

            _linesGroupSelectedIndex = ChartViewManager.LinesGroupSelectedIndex;
            _shapesGroupSelectedIndex = ChartViewManager.ShapesGroupSelectedIndex;
            _zoomGroupSelectedIndex = ChartViewManager.ZoomGroupSelectedIndex;
            _fibonacciGroupSelectedIndex = ChartViewManager.FibonacciGroupSelectedIndex;
            _scaleModeGroupSelectedIndex = ChartViewManager.ScaleModeGroupSelectedIndex;
            _barStyleGroupSelectedIndex = ChartViewManager.BarStyleGroupSelectedIndex;
        }
    }
}
