/*
 * Wraps an indicator description model for display and editing. It mirrors the model's read-only
 * facts and builds editable collections of parameter sets, series, levels and scale entries from
 * that model. It also decides which settings tabs are visible and which one is selected. SetData
 * does the building, and it first disposes and empties every collection, so it runs in the
 * constructor and can run again to rebuild after the model changes. Parameter set changes go to
 * the model first, then to the callback given at construction, then to the displayed collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using Model;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    /// <summary>
    /// Вью-модель описатель индикатора
    /// </summary>
    public sealed class IndicatorInfoVm : ProgramInfoVmBase<IndicatorInfo>, IIndicatorInfoVm
    {
        #region Private fields

        private bool _isFavorite;
        /// <summary>
        /// Editable series entries that SetData fills with every model series except those of
        /// candle and bid-ask style.
        /// </summary>
        private readonly ParameterVmCollection _series = new ParameterVmCollection();
        /// <summary>
        /// Holds at most one LevelsParameter, which is added only when the model allows levels.
        /// </summary>
        private readonly ParameterVmCollection _levels = new ParameterVmCollection();
        /// <summary>
        /// Max and Min scale entries, built together with the levels; the scale tab itself is kept
        /// hidden.
        /// </summary>
        private readonly ParameterVmCollection _scale = new ParameterVmCollection();
        /// <summary>
        /// Invoked with the model after each set is added or removed, so the owner receives the
        /// model in its changed state.
        /// </summary>
        private readonly Action<IndicatorInfo> _updateSetsAction;
        private int _selectedTabIndex;
        private readonly ParameterSetVmCollection _parameterSets = new ParameterSetVmCollection();

        #endregion

        #region Constructor

        /// <summary>
        /// Field initializers have already created the collections before this body runs, and
        /// SetData fills them at once. updateSetsAction is stored before SetData; it is not
        /// null-checked and is invoked on every set addition or removal.
        /// </summary>
        public IndicatorInfoVm(IndicatorInfo model, IEventManager domainEventManager, Action<IndicatorInfo> updateSetsAction)
            : base(model, domainEventManager)
        {
            _updateSetsAction = updateSetsAction;
            SetData();
        }

        #endregion

        public override Guid Id
        {
            get { return Model.Id; }
        }

        public override ProgramType ProgramType
        {
            get { return ProgramType.Indicator; }
        }

        #region Public properties

        public override string Header
        {
            get { return Model.Name; }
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

        public override bool IsInfo
        {
            get { return true; }
        }

        public override ParameterSetVmCollection ParameterSets
        {
            get { return _parameterSets; }
        }

        /// <summary>
        ///     Get All Series
        /// </summary>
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

        public bool IsParametersTabVisible { get; private set; }

        public bool IsSeriesTabVisible { get; private set; }

        public bool IsLevelsTabVisible { get; private set; }

        public bool IsScaleTabVisible { get; private set; }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                // Change notification is raised only when the index really changes.
                if (_selectedTabIndex == value)
                {
                    return;
                }
                _selectedTabIndex = value;

                OnPropertyChanged("SelectedTabIndex");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Hands the reset to the parameter, series and level collections; scale entries and
        /// parameter sets are not touched by this call.
        /// </summary>
        public void ToDefaultSettings()
        {
            Parameters.ToDefaultSettings();
            Series.ToDefaultSettings();
            Levels.ToDefaultSettings();
        }

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                if (value.Equals(_isFavorite))
                {
                    return;
                }
                _isFavorite = value;
                OnPropertyChanged("IsFavorite");
            }
        }

        #endregion

        /// <summary>
        /// Captures the model's current values as a new named set and wraps it. Nothing here adds
        /// it to ParameterSets; AddParameterSet does that.
        /// </summary>
        public override ParameterSetVm CreateNewSet(string name, string description)
        {
            var set = Model.ExtractCurrentSet(name, description);
            return new ParameterSetVm(set);
        }

        public override void AddParameterSet(ParameterSetVm setVm)
        {
            var i = Model;
            // The model is changed before the callback runs, so the callback receives the model
            // with the new set; the view model is appended last.
            i.AddParameterSet(setVm.Model);
            _updateSetsAction.Invoke(i);
            ParameterSets.Add(setVm);
        }

        public override void RemoveParameterSet(ParameterSetVm setVm)
        {
            // Follows the same order as AddParameterSet: model, then callback, then the displayed
            // collection. The removed view model is not disposed here.
            var i = Model;
            i.RemoveParameterSet(setVm.Model);
            _updateSetsAction.Invoke(i);
            ParameterSets.Remove(setVm);
        }

        /// <summary>
        /// These three overrides are the base class's only access to the model's parameters,
        /// parameter groups and set application.
        /// </summary>
        protected override ParameterCollection ModelGetParameters()
        {
            return Model.Properties;
        }

        protected override ParametersGroups ModelGetParametersGroups()
        {
            return Model.ParametersGroups;
        }

        protected override void ModelApplyParameterSet(ParameterSet set)
        {
            Model.ApplytSet(set);
        }

        #region Internal методы

        internal void SetData()
        {
            // Everything is disposed and emptied first, so repeated calls rebuild the collections
            // instead of appending to them.
            ClearCollections();
            RebuildParameters();
            // Decided after RebuildParameters because it reads the rebuilt Parameters collection.
            IsParametersTabVisible = Parameters.Any();
            foreach(ParameterSet ps in Model.ParameterSets)
            {
                _parameterSets.Add(new ParameterSetVm(ps));
            }
            // Requires the model to hold at least one parameter set; with none, reading index 0
            // fails.
            InitParameterSet(ParameterSets[0]);
            foreach (SeriesProperties s in Model.SeriesProperties)
            {
                // Candle and bid-ask series are left out, so an indicator with only such series
                // gets no series tab.
                if(s.Style != SeriesStyle.Candle && s.Style != SeriesStyle.BidAsk)
                {
                    _series.Add(new SeriesViewModel(s));
                }
            }
            IsSeriesTabVisible = _series.Any();
            IsScaleTabVisible = false;
            // Levels visibility follows the model flag alone, whether or not any levels exist yet.
            IsLevelsTabVisible = Model.LevelsAllowed;
            if (IsLevelsTabVisible)
            {
                // The LevelsParameter receives the default and current levels, plus the model's
                // AddLevel and RemoveLevel as callbacks.
                _levels.Add(new LevelsParameter(Model.DefaultLevels, Model.Levels, 
                    Model.AddLevel, Model.RemoveLevel));
                // Both scale entries are doubles from 0 to 10 in steps of 1. The N0 mask shows no
                // decimals, so 3.0 displays as 3.
                var maxstate = new ParameterState();
                maxstate.MinValue = 0;
                maxstate.MaxValue = 10;
                maxstate.Increment = 1;
                maxstate.Name = @"Max";
                maxstate.TypeName = @"System.Double";
                maxstate.Mask = "N0";
                ScaleParameter s = new ScaleParameter(new Parameter(maxstate));
                // Only the Max entry gets a Changed handler attached.
                s.Changed += ScaleChanged;
                _scale.Add(s);
                var minstate = new ParameterState();
                minstate.MinValue = 0;
                minstate.MaxValue = 10;
                minstate.Increment = 1;
                minstate.Name = @"Min";
                minstate.TypeName = @"System.Double";
                minstate.Mask = "N0";
                _scale.Add(new ScaleParameter(new Parameter(minstate)));
            }
            // Tab choice: tab 0 if there are parameters, otherwise tab 1 if there are series,
            // otherwise tab 2. For example, an indicator with no parameters but a line series
            // opens on tab 1; with neither, tab 2 is chosen whether or not levels are allowed.
            if (IsParametersTabVisible)
            {
                SelectedTabIndex = 0;
                return;
            }
            if (IsSeriesTabVisible)
            {
                SelectedTabIndex = 1;
                return;
            }
            SelectedTabIndex = 2;
        }

        void ScaleChanged(object sender, EventArgs e)
        {
            
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each item is disposed before its collection is cleared, so a rebuild or disposal
        /// releases the old view models. Parameters is not handled here.
        /// </summary>
        private void ClearCollections()
        {
            foreach (ParameterSetVm p in _parameterSets)
            {
                p.Dispose();
            }
            _parameterSets.Clear();
            foreach (IBaseParameter series in _series)
            {
                series.Dispose();
            }
            _series.Clear();
            foreach (IBaseParameter level in _levels)
            {
                level.Dispose();
            }
            _levels.Clear();
            foreach (IBaseParameter scale in _scale)
            {
                scale.Dispose();
            }
            _scale.Clear();
        }

        private void GetDefaultValues()
        {
        }

        #endregion

        #region Overrides of DisposableObject

        /// <summary>
        /// The collections are released before the base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            ClearCollections();
            base.OnDispose();
        }

        #endregion
    }
}
