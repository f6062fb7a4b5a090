/*
 * View-state models for three chart toolbars, each creating its WPF control on the first Control
 * read and caching it. ModelStyleToolBar wraps an imported style view model in an
 * InstrumentsPropertiesView and disposes that model on teardown. ModelTimeFrameToolBar persists
 * the time-frame list and six group selection indexes. OnSerializing copies them from the imported
 * chart view manager, and the first Control read pushes the stored values back into the manager
 * before binding the toolbar to it. ModelToolsToolBar keeps ChartBaseTemplateNew in step with the
 * manager's ChartBaseTemplate through PropertyChanged and pushes it into the manager when the
 * import is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Chart;
using Client.Contracts;
using Client.View;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.TimeFrameControl;
using GarsaVik.Client.UIX.States.ToolBarPanels.Views;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models
{
    [DataContract]
    sealed class ModelStyleToolBar : ViewStateBase
    {
        private FrameworkElement _control;

        public ModelStyleToolBar()
            : base(null)
        {
        }

        /// <summary>
        /// Supplied by a MEF import; Control throws InvalidOperationException if it is still null
        /// on the first read.
        /// </summary>
        [Import]
        private IStyleViewModel ViewModelStyleToolBar { get; set; }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;

                if (ViewModelStyleToolBar == null)
                    throw new InvalidOperationException("Instruments properties viewModel not set.");

                _control = new InstrumentsPropertiesView(ViewModelStyleToolBar);
                return _control;
            }
        }

        protected override void OnDisposing()
        {
            // Disposing the toolbar state also disposes the imported view model, before base
            // cleanup runs.
            ViewModelStyleToolBar.Dispose();
            base.OnDisposing();
        }
    }

    /// <summary>
    /// Класс реализующий поведение панели инструменов расширенных графиков
    /// </summary>
    [DataContract]
    class ModelTimeFrameToolBar<TChartViewManager> : ViewStateBase
        where TChartViewManager : IChartViewManager
    {
        private FrameworkElement _control;
        #region ToolBar properties
        [DataMember]
        private ICollection<TimeFrameItemModel> _timeFrameStatesCollection;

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

        public ModelTimeFrameToolBar()
            : base(null)
        {
        }

        /// <summary>
        /// The generic import type lets a subclass pick the manager contract; ModelTimeFrameToolBar
        /// closes it over IChartViewManager.
        /// </summary>
        [Import]
        private TChartViewManager ChartViewManager { get; set; }

        public override FrameworkElement Control
        {
            get
            {
                if (_control == null)
                {
                    // Rebuilds each TimeFrame by passing the stored name and IsChecked flag to
                    // TimeFrameFactory, and replaces the manager's list with the new
                    // ObservableCollection.
                    if (_timeFrameStatesCollection != null)
                    {
                        var timeFramesCollection = new ObservableCollection<TimeFrame>();
                        foreach (var timeFrameItemModel in _timeFrameStatesCollection)
                            timeFramesCollection.Add(TimeFrameFactory.CreateTimeframe(timeFrameItemModel.Name, timeFrameItemModel.IsChecked));
                        ChartViewManager.TimeFrames = timeFramesCollection;
                    }
                    // Restoring happens before the control is created, so the toolbar binds to a
                    // manager that already holds the saved selections.
                    ChartViewManager.LinesGroupSelectedIndex = _linesGroupSelectedIndex;
                    ChartViewManager.ShapesGroupSelectedIndex = _shapesGroupSelectedIndex;
                    ChartViewManager.ZoomGroupSelectedIndex = _zoomGroupSelectedIndex;
                    ChartViewManager.FibonacciGroupSelectedIndex = _fibonacciGroupSelectedIndex;
                    ChartViewManager.ScaleModeGroupSelectedIndex = _scaleModeGroupSelectedIndex;
                    ChartViewManager.BarStyleGroupSelectedIndex = _barStyleGroupSelectedIndex;

                    _control = new TimeFrameToolBarControl {DataContext = ChartViewManager};
                }
                return _control;
            }
        }

        /// <summary>
        /// Runs just before the fields are written, so the saved state is a fresh snapshot of the
        /// manager rather than whatever was loaded earlier.
        /// </summary>
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // A new list on each call, so serializing repeatedly does not pile up duplicate
            // entries.
            _timeFrameStatesCollection = new List<TimeFrameItemModel>();
            foreach (var timeFrameModel in ChartViewManager.TimeFrames)
                _timeFrameStatesCollection.Add(new TimeFrameItemModel(timeFrameModel.Name, timeFrameModel.IsChecked));
            _linesGroupSelectedIndex = ChartViewManager.LinesGroupSelectedIndex;
            _shapesGroupSelectedIndex = ChartViewManager.ShapesGroupSelectedIndex;
            _zoomGroupSelectedIndex = ChartViewManager.ZoomGroupSelectedIndex;
            _fibonacciGroupSelectedIndex = ChartViewManager.FibonacciGroupSelectedIndex;
            _scaleModeGroupSelectedIndex = ChartViewManager.ScaleModeGroupSelectedIndex;
            _barStyleGroupSelectedIndex = ChartViewManager.BarStyleGroupSelectedIndex;
        }
    }

    /// <summary>
    /// Sealed non-generic form that closes the generic toolbar over IChartViewManager.
    /// </summary>
    [DataContract]
    sealed class ModelTimeFrameToolBar : ModelTimeFrameToolBar<IChartViewManager>
    {
        public ModelTimeFrameToolBar()
        {
        }
    }

    /// <summary>
    /// Класс реализующий поведение панели инструментов графиков
    /// </summary>
    [DataContract]
    sealed class ModelToolsToolBar : ViewStateBase
    {
        private FrameworkElement _control;
        /// <summary>
        /// Backing field so that the setter can move the PropertyChanged subscription when the
        /// import changes.
        /// </summary>
        private IChartViewManager _chartViewManager;

        public ModelToolsToolBar()
            : base(null)
        {
        }

        /// <summary>
        /// База данных графика до изменения шаблона
        /// </summary>
        [DataMember]
        public string ChartBaseTemplate { get; set; }

        /// <summary>
        /// База данных графика после изменения шаблона
        /// </summary>
        [DataMember]
        public ChartTemplate ChartBaseTemplateNew { get; set; }

        [Import]
        private IChartViewManager ChartViewManager
        {
            get { return _chartViewManager; }
            set
            {
                // Unsubscribes from the previous manager first, so replacing the import leaves no
                // handler on the old instance.
                if (_chartViewManager != null)
                    _chartViewManager.PropertyChanged -= OnChartViewManagerPropertyChanged;
                _chartViewManager = value;
                if (_chartViewManager != null)
                {
                    _chartViewManager.PropertyChanged += OnChartViewManagerPropertyChanged;
                    // Pushes the stored template into the newly imported manager as soon as the
                    // import is satisfied.
                    _chartViewManager.ChartBaseTemplate = ChartBaseTemplateNew;
                }
                    
            }
        }

        public override FrameworkElement Control
        {
            get
            {
                // The control is created on the first read and then reused; each call returns the
                // cached instance.
                var control = _control;
                if (control == null)
                {
                    control = _control =  new ToolsToolBarControl {DataContext = ChartViewManager};
                }
                return control;
            }
        }

        private void OnChartViewManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change named ChartBaseTemplate copies the manager's template back into the
            // serialized property; other notifications are ignored.
            if (e.PropertyName == "ChartBaseTemplate")
                ChartBaseTemplateNew = _chartViewManager.ChartBaseTemplate;
        }
    }
}
