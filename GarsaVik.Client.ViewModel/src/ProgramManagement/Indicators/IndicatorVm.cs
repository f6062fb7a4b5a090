/*
 * Adapts an Indicator model for the indicator settings dialog and the chart. The constructor
 * builds a fixed header from the model header and the repeat count, then calls SetData. SetData
 * rebuilds the parameters, applies the matching parameter set and fills three collections: series,
 * levels, and a two-entry scale pair with Max at index 0 and Min at index 1. Edits to the scale
 * pair go through private handlers. These keep each bound inside the other, raise the public
 * events when they have subscribers, and write the value back into IndicatorModel.Scales.
 * IndicatorMarketVm adds a display period tied to a chart view model, whose PropertyChanged it
 * follows until it is disposed.
 */
using System;
using System.Diagnostics;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using System.ComponentModel;
using System.Linq;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Programming.Indicators.Standard;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    [DebuggerDisplay("{Header}")]
    public class IndicatorVm : ProgramInfoVmBase<IndicatorInfoVm>, IIndicatorInfoVm
    {
        #region fields

        /// <summary>
        /// The wrapped indicator; scale, level and period edits made here are written straight into
        /// it.
        /// </summary>
        private readonly Indicator _indicatorModel;
        /// <summary>
        /// Rebuilt on every SetData call; ClearAll disposes each entry before emptying it.
        /// </summary>
        private readonly ParameterVmCollection _series = new ParameterVmCollection();
        private readonly ParameterVmCollection _levels = new ParameterVmCollection();
        /// <summary>
        /// Either empty or exactly two ScaleParameter entries (Max at 0, Min at 1); code below
        /// casts by index and relies on that order.
        /// </summary>
        private readonly ParameterVmCollection _scale = new ParameterVmCollection();
        private readonly int _countNumber;
        private int _selectedTabIndex;
        private readonly string _header;

        #endregion

        /// <summary>
        /// SetData runs inside this constructor, before any derived constructor body (such as
        /// IndicatorMarketVm's) has assigned its fields.
        /// </summary>
        public IndicatorVm(IndicatorInfoVm indicatorInfoVm, Indicator indicatorModel, int count)
            : base(indicatorInfoVm)
        {
            _indicatorModel = indicatorModel;
            _header = Model.Header;
            _countNumber = count;
            // A header "X" with count 3 becomes "X (3)"; counts of 1 or less leave the header
            // unchanged.
            if (count > 1)
                _header += " (" + count + ")";
            Opacity = 1;
            SetData();
        }

        #region ProgramVmBase

        public override Guid Id
        {
            get { return Model.Id; }
        }

        public override GarsaVik.Model.Client.Development.Compilation.Source.ProgramType ProgramType
        {
            get { return GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Indicator; }
        }

        public override string Header
        {
            get { return _header; }
            // Assignments are ignored, so the header stays as built in the constructor.
            set { }
        }

        public override string Description
        {
            get { return Model.Description; }
        }

        public override bool IsStandard
        {
            get { return Model.IsStandard; }
        }

        public override bool IsBuiltIn
        {
            get { return Model.IsBuiltIn; }
        }

        public bool IsInnerIndicator
        {
            get { return _indicatorModel.IsInnerIndicator; }
        }

        public override bool IsInfo
        {
            get { return false; }
        }

        #endregion

        #region ParameterSets

        public override ParameterSetVmCollection ParameterSets
        {
            get { return Model.ParameterSets; }
        }

        public override ParameterSetVm CreateNewSet(string name, string description)
        {
            // Captures the model's current parameter values as a new named set; the set is not
            // added to ParameterSets here.
            ParameterSet set = IndicatorModel.ExtractCurrentSet(name, description);
            return new ParameterSetVm(set);
        }
        public override void AddParameterSet(ParameterSetVm setVm)
        {
            Model.AddParameterSet(setVm);
        }
        public override void RemoveParameterSet(ParameterSetVm setVm)
        {
            Model.RemoveParameterSet(setVm);
        }
        protected override ParameterCollection ModelGetParameters()
        {
            return IndicatorModel.Properties;
        }



        protected override ParametersGroups ModelGetParametersGroups()
        {
            return IndicatorModel.ParametersGroups;
        }

        protected override void ModelApplyParameterSet(ParameterSet set)
        {
            IndicatorModel.ApplytSet(set);
        }

        #endregion 

        #region IProgramInfoVM Members

        public ParameterVmCollection Series
        {
            get { return _series; }
        }

        public ParameterVmCollection Levels
        {
            get { return _levels; }
        }

        public ParameterVmCollection Scale
        {
            get { return _scale; }
        }

        public bool IsParametersTabVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Set only by SetData; the setter raises no change notification.
        /// </summary>
        public bool IsSeriesTabVisible { get; private set; }

        public bool IsLevelsTabVisible { get; private set; }

        public bool IsScaleTabVisible { get; private set; }

        public double Opacity { get; set; }

        /// <summary>
        /// Raises a change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        public bool IsFavorite
        {
            get
            {
                if (Model == null)
                    return false;
                return Model.IsFavorite;
            }
        }

        /// <summary>
        /// Сбросить все к настройкам по умолчанию
        /// </summary>
        public void ToDefaultSettings()
        {
            if (Model == null)
                return;
            Model.ToDefaultSettings();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Счетчик повторяющихся индикаторов (используется при показе индикаторов на графиках)
        /// </summary>
        public int CountNumber
        {
            get { return _countNumber; }
        }

        #region DisplayedValues

        /// <summary>
        /// Максимальное отображаемое значение на графике
        /// </summary>
        public double MaxDisplayedValue { get; set; }

        /// <summary>
        /// Минимальное отображаемое значение на графике
        /// </summary>
        public double MinDisplayedValue { get; set; }

        #endregion

        /// <summary>
        /// Если задано пользователем значение максимума индикатора, то это значение, если нет, то <see cref="MaxDisplayedValue"/>
        /// </summary>
        public double MaxDisplayLimit
        {
            get
            {
                // NaN in Info.MaxValue means the user gave no maximum, so the chart's displayed
                // maximum is used; a user value of 80 is returned as 80 whatever MaxDisplayedValue
                // is.
                return double.IsNaN(IndicatorModel.Info.MaxValue) ? MaxDisplayedValue : IndicatorModel.Info.MaxValue;
            }
        }

        /// <summary>
        /// Если задано пользователем значение минимума индикатора, то это значение, если нет, то <see cref="MinDisplayedValue"/>
        /// </summary>
        public double MinDisplayLimit
        {
            get
            {
                return double.IsNaN(IndicatorModel.Info.MinValue) ? MinDisplayedValue : IndicatorModel.Info.MinValue;
            }
        }

        /// <summary>
        /// Модель индикатора
        /// </summary>
        public Indicator IndicatorModel
        {
            get { return _indicatorModel; }
        }

        /// <summary>
        /// Возвращает или задаёт выбор пользова в диалоге установки параметров индикатора 
        /// </summary>
        public virtual bool IsDisplayedPeriod
        {
            // The base view model always counts as displayed; only IndicatorMarketVm supports
            // changing this.
            get { return true; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Строковое представление периода показа индикатора
        /// </summary>
        public virtual string DisplayedPeriod
        {
            get { return null; }
        }

        /// <summary>
        /// Определяет, показывается ли в данный момент индикатор
        /// </summary>
        public virtual bool IsShowed
        {
            get { return true; }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Disposes every parameter before clearing its collection so none outlives the rebuild.
        /// </summary>
        private void ClearAll()
        {
            foreach (var par in _series)
                par.Dispose();
            _series.Clear();
            foreach (var par in _levels)
                par.Dispose();
            _levels.Clear();
            foreach (var par in _scale)
                par.Dispose();
            _scale.Clear();
        }

        /// <summary>
        /// The order matters: clear, rebuild the parameters, apply the stored set, then fill
        /// series, levels and scale and pick the tab. It can be called again later, and each call
        /// replaces all three collections.
        /// </summary>
        public void SetData()
        {
            ClearAll();
            RebuildParameters();

            // SingleOrDefault returns null when no set matches the applied set's Id and throws
            // when more than one does.
            var set = ParameterSets.SingleOrDefault(p => p.Model.Id == Model.AppliedParameterSet.Model.Id);
            if (set != null)
                InitParameterSet(set);

            // Параметры для линий 
            foreach (SeriesProperties propertie in IndicatorModel.VisibleSeries.Select(s => s.Properties))
            {
                // Series drawn as part-numbered clouds or zones get no entry in the series tab.
                if (propertie.Style != SeriesStyle.PartNumberedCloudsType &&
                    propertie.Style != SeriesStyle.PartNumberedZonesType)
                    _series.Add(new SeriesViewModel(propertie));
            }
            IsSeriesTabVisible = _series.Any();

            // Параметры для уровней 
            IsLevelsTabVisible = IndicatorModel.Info.LevelsAllowed && IndicatorModel.SectionId != Guid.Empty;

            // Параметры для масштабирования 
            IsScaleTabVisible = IsLevelsTabVisible && !(_indicatorModel is MovingAverage);

            if (IsLevelsTabVisible)
            {
                _levels.Add(new LevelsParameter(Model.Model.DefaultLevels, IndicatorModel.Levels,
                    IndicatorModel.AddLevel, IndicatorModel.RemoveLevel));

                // Precision 2 gives an increment of 0.01 and the display mask "N2".
                var increment = Math.Pow(10, -IndicatorModel.Info.Precision);
                var mask = string.Format("N{0}", IndicatorModel.Info.Precision);
                // Max must be added first and Min second, because the handlers and SetScale*
                // methods address them as _scale[0] and _scale[1].
                _scale.Add(new ScaleParameter(new Parameter(new GarsaVik.Model.Client.DataAccess.ParameterState
                {
                    Increment = (decimal)increment,
                    Name = "Max",
                    TypeName = typeof(decimal).FullName,
                    MaxValue = decimal.MaxValue,
                    MinValue = decimal.MinValue,
                    Mask = mask
                }))
                {
                    ScaleValue = IndicatorModel.Scales.MaxScale,
                    IsScalingEnabled = IndicatorModel.Scales.IsMaxEnabled
                });
                _scale.Add(new ScaleParameter(new Parameter(new GarsaVik.Model.Client.DataAccess.ParameterState
                {
                    Increment = (decimal)increment,
                    Name = "Min",
                    TypeName = typeof(decimal).FullName,
                    MaxValue = decimal.MaxValue,
                    MinValue = decimal.MinValue,
                    Mask = mask
                }))
                {
                    ScaleValue = IndicatorModel.Scales.MinScale,
                    IsScalingEnabled = IndicatorModel.Scales.IsMinEnabled
                });

                ((ScaleParameter)_scale[0]).ScaleChanged += OnMaxScaleChanged;
                ((ScaleParameter)_scale[1]).ScaleChanged += OnMinScaleChanged;
                ((ScaleParameter)_scale[0]).ScalingEnabledChanged += OnMaxScalingEnabledChanged;
                ((ScaleParameter)_scale[1]).ScalingEnabledChanged += OnMinScalingEnabledChanged;
            }

            if (IsParametersTabVisible)
                SelectedTabIndex = 0;
            else if (IsSeriesTabVisible)
                SelectedTabIndex = 1;
            else
                SelectedTabIndex = 2;
        }


        /// <summary>
        /// Does nothing when the scale pair was not built, that is, when the levels tab is hidden.
        /// </summary>
        public void SetScaleMaxMinInitialValues(decimal max, decimal min)
        {
            if (!_scale.Any())
                return;

            ((ScaleParameter)_scale[0]).SetInitialScaleValues(max);
            ((ScaleParameter)_scale[1]).SetInitialScaleValues(min);
        }

        public void SetScalingEnabled(bool value)
        {
            if (!_scale.Any())
                return;

            ((ScaleParameter)_scale[0]).IsScalingEnabled = value;
            ((ScaleParameter)_scale[1]).IsScalingEnabled = value;
        }


        /// <summary>
        /// Widens both parameters' allowed range to the int range, which undoes the cross-limits
        /// set by SetMinScaleMaxValue and SetMaxScaleMinValue.
        /// </summary>
        public void ResetMaxMinValues()
        {
            if (!_scale.Any())
                return;

            ((ScaleParameter)_scale[0]).MaxValue = int.MaxValue;
            ((ScaleParameter)_scale[0]).MinValue = int.MinValue;
            ((ScaleParameter)_scale[1]).MaxValue = int.MaxValue;
            ((ScaleParameter)_scale[1]).MinValue = int.MinValue;
        }


        #endregion

        #region Events

        public event EventHandler<decimal> MaxScaleChanged;
        public event EventHandler<decimal> MinScaleChanged;
        public event EventHandler<bool> MaxScalingEnabledChanged;
        public event EventHandler<bool> MinScalingEnabledChanged;

        /// <summary>
        /// The Min bound is tightened and the event raised only when someone subscribes to
        /// MaxScaleChanged; the model is updated in every case.
        /// </summary>
        private void OnMaxScaleChanged(object sender, decimal e)
        {
            EventHandler<decimal> handler = MaxScaleChanged;
            if (handler != null)
            {
                // With a new maximum of 100 and an increment of 0.01, Min may go no higher than
                // 99.99.
                SetMinScaleMaxValue(Convert.ToDouble(e));
                handler(this, e);
            }
            IndicatorModel.Scales.MaxScale = e;
            // The value is stored in Scales first, so listeners to OnScaleChanged read the new
            // maximum.
            IndicatorModel.OnScaleChanged();
        }
        private void OnMinScaleChanged(object sender, decimal e)
        {
            EventHandler<decimal> handler = MinScaleChanged;
            if (handler != null)
            {
                SetMaxScaleMinValue(Convert.ToDouble(e));
                handler(this, e);
            }
            IndicatorModel.Scales.MinScale = e;
            IndicatorModel.OnScaleChanged();
        }
        /// <summary>
        /// Toggling is passed on to the model in every case, as with the value handlers.
        /// </summary>
        private void OnMaxScalingEnabledChanged(object sender, bool e)
        {
            EventHandler<bool> handler = MaxScalingEnabledChanged;
            if (handler != null)
            {
                // No argument is passed, so the Min limit is taken from the Max parameter's
                // current ScaleValue.
                SetMinScaleMaxValue();
                handler(this, e);
            }
            IndicatorModel.Scales.IsMaxEnabled = e;
            IndicatorModel.OnScaleChanged();
        }
        private void OnMinScalingEnabledChanged(object sender, bool e)
        {
            EventHandler<bool> handler = MinScalingEnabledChanged;
            if (handler != null)
            {
                SetMaxScaleMinValue();
                handler(this, e);
            }
            IndicatorModel.Scales.IsMinEnabled = e;
            IndicatorModel.OnScaleChanged();
        }


        /// <summary>
        /// Устанавливает максимально допустимое значение для минимума, исходя из текущего значения максимума
        /// </summary>     
        private void SetMinScaleMaxValue(double maxValue = double.NaN)
        {
            // NaN is the default and means "use the Max parameter's current ScaleValue"; a passed
            // value of 50 with an increment of 0.01 gives Min a limit of 49.99.
            if (double.IsNaN(maxValue))
                ((ScaleParameter)_scale[1]).MaxValue = ((ScaleParameter)_scale[0]).ScaleValue - ((ScaleParameter)_scale[0]).Increment;
            else
                ((ScaleParameter)_scale[1]).MaxValue = (decimal)maxValue - ((ScaleParameter)_scale[0]).Increment;
        }

        /// <summary>
        /// Устанавливает минимально допустимое значение для максимума, исходя из текущего значения минимума
        /// </summary>     
        private void SetMaxScaleMinValue(double minValue = double.NaN)
        {
            // A minimum of 10 with an increment of 0.01 gives Max a lower limit of 10.01; NaN
            // reads the Min parameter's current ScaleValue instead.
            if (double.IsNaN(minValue))
                ((ScaleParameter)_scale[0]).MinValue = ((ScaleParameter)_scale[1]).ScaleValue + ((ScaleParameter)_scale[1]).Increment;
            else
                ((ScaleParameter)_scale[0]).MinValue = (decimal)minValue + ((ScaleParameter)_scale[1]).Increment;
        }
        #endregion


        /// <summary>
        /// Disposes all parameters, detaches the scale handlers when the pair is present, then runs
        /// the base clean-up.
        /// </summary>
        protected override void OnDispose()
        {
            ClearAll();

            if (_scale.Count == 2)
            {
                ((ScaleParameter)_scale[0]).ScaleChanged -= OnMaxScaleChanged;
                ((ScaleParameter)_scale[1]).ScaleChanged -= OnMinScaleChanged;
                ((ScaleParameter)_scale[0]).ScalingEnabledChanged -= OnMaxScalingEnabledChanged;
                ((ScaleParameter)_scale[1]).ScalingEnabledChanged -= OnMinScalingEnabledChanged;
            }
            base.OnDispose();
        }
    }

    [DebuggerDisplay("{Header}")]
    public class IndicatorMarketVm : IndicatorVm
    {

        /// <summary>
        /// Subscribed to in the constructor and detached in OnDispose, so the chart does not keep
        /// this view model alive.
        /// </summary>
        private readonly IChartViewModel _chartViewModel;
        private bool _isDisplayedPeriod;

        public IndicatorMarketVm(IndicatorInfoVm indicatorInfoVm, Indicator indicatorModel, int count, IChartViewModel chartViewModel)
            : base(indicatorInfoVm, indicatorModel, count)
        {
            _chartViewModel = chartViewModel;
            _chartViewModel.PropertyChanged += OnChartViewModelPropertyChanged;
            // The checkbox starts ticked when the model already has a display period.
            _isDisplayedPeriod = IndicatorModel.DisplayedPeriod.HasValue;
        }

        public override bool IsDisplayedPeriod
        {
            get
            {
                return _isDisplayedPeriod;
            }
            set
            {
                // An unchanged value returns early, so no change notifications are raised.
                if (_isDisplayedPeriod == value)
                    return;
                _isDisplayedPeriod = value;

                // Ticking binds the indicator to whatever period the chart shows at that moment;
                // unticking clears the binding.
                if (_isDisplayedPeriod)
                    IndicatorModel.DisplayedPeriod = _chartViewModel.Period;
                else
                    IndicatorModel.DisplayedPeriod = null;
                OnPropertyChanged("IsDisplayedPeriod");
                OnPropertyChanged("DisplayedPeriod");
                OnPropertyChanged("IsShowed");
            }
        }

        public override string DisplayedPeriod
        {
            get
            {
                // When no period is bound, the chart's current period is shown instead.
                if (!_isDisplayedPeriod)
                    return _chartViewModel.Period.ToString();
                return IndicatorModel.DisplayedPeriod.ToString();
            }
        }

        public override bool IsShowed
        {
            get
            {
                // An indicator bound to H1, for example, is shown only while the chart's Period
                // equals H1; an unbound one is always shown.
                return IndicatorModel.DisplayedPeriod == null || IndicatorModel.DisplayedPeriod == _chartViewModel.Period;
            }
        }

        private void OnChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the chart's Period affects the display period and visibility, so
            // other properties are ignored.
            if (e.PropertyName == "Period")
            {
                OnPropertyChanged("DisplayedPeriod");
                OnPropertyChanged("IsShowed");
            }
        }


        protected override void OnDispose()
        {
            if (_chartViewModel != null)
                _chartViewModel.PropertyChanged -= OnChartViewModelPropertyChanged;
            base.OnDispose();
        }
    }
}
