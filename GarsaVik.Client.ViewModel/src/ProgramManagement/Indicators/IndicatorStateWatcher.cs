/*
 * Keeps the stored states of favourite indicators in step with edits to their settings. It watches
 * two kinds of source: indicator description view models, hooked through Subscribe(IndicatorState,
 * IndicatorInfoVm), and running Indicator objects, hooked through Subscribe(Indicator). Every
 * change handler rereads series, levels or parameters from the indicator selected in the
 * indicators tab or, failing that, from the selected running indicator. It then writes them into
 * the state stored under that Id. Changes on running indicators also rewrite the watched
 * description model and rebuild the matching favourite-tab view model.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model;
using GarsaVik.Model.Collections;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming.Indicators;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    /// <summary>
    /// Отслеживает изменения настроек для индикаторных вью-моделей и записывает их в избранные индикаторы
    /// </summary>
    internal sealed class IndicatorStateWatcher : Marshallable
    {
        private readonly IndicatorsViewModel _indicatorsViewModel;
        /// <summary>
        /// Favourite states keyed by indicator Id. The list comes from the constructor's caller and
        /// is changed in place here.
        /// </summary>
        private readonly global::Model.IKeyedList<IndicatorState> _stateFavoriteIndicators;
        /// <summary>
        /// Description view models being watched, keyed by their model Id; UpdateFavorite reads
        /// from it.
        /// </summary>
        private readonly global::Model.IKeyedList<IndicatorInfoVm> _indicators;

        #region Constructor

        public IndicatorStateWatcher(IndicatorsViewModel indicatorsViewModel, 
            global::Model.IKeyedList<IndicatorState> favoriteIndicators)
        {
            _indicatorsViewModel = indicatorsViewModel;
            _stateFavoriteIndicators = favoriteIndicators;
            _indicators =
                new IdentityList<IndicatorInfoVm>(vm => vm.Model.Id);
        }

        #endregion

        #region Public fields

        public global::Model.IKeyedList<IndicatorState> StateFavoriteIndicators
        {
            get { return _stateFavoriteIndicators; }
        }

        #endregion

        /// <summary>
        /// Обновляет серии состояния
        /// </summary>
        /// <returns>Id изменяемого элемента</returns>
        private Guid UpdateStateSeries()
        {
            // A selection in the indicators tab takes precedence over the selected running
            // indicator. A tab selection yields all of the model's series, while a running
            // indicator yields only its visible series. With neither selected, id stays Guid.Empty
            // and nothing is written, but Guid.Empty is still returned.
            SeriesProperties[] serieses = null;
            Guid id = Guid.Empty;
            if(_indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator != null)
            {
                serieses = _indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator.Model.SeriesProperties;
                id = _indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator.Model.Id;
            } else if(_indicatorsViewModel.SelectedIndicator != null)
            {
                serieses = _indicatorsViewModel.SelectedIndicator.IndicatorModel.VisibleSeries.Select(s => s.Properties).ToArray();
                id = _indicatorsViewModel.SelectedIndicator.IndicatorModel.Info.Id;
            }
            // Only existing states are updated. An indicator that is not a favourite is ignored,
            // though its Id is still returned.
            if (serieses != null && _stateFavoriteIndicators.Contains(id))
            {
                _stateFavoriteIndicators[id].Series =
                    ClientCollectionFunctionType.FreeComponent(serieses);
            }
            return id;
        }

        /// <summary>
        /// Обновляет уровни состояния
        /// </summary>
        /// <returns>Id изменяемого элемента</returns>
        private Guid UpdateStateLevels()
        {
            // Uses the same precedence as UpdateStateSeries: the tab selection first, then the
            // running indicator's levels.
            System.Collections.Generic.IReadOnlyCollection<IndicatorLevel> levels = null;
            Guid id = Guid.Empty;
            if(_indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator != null)
            {
                levels = _indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator.Model.Levels;
                id = _indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator.Model.Id;
            } else if(_indicatorsViewModel.SelectedIndicator != null)
            {
                levels = _indicatorsViewModel.SelectedIndicator.IndicatorModel.Levels;
                id = _indicatorsViewModel.SelectedIndicator.IndicatorModel.Info.Id;
            }
            
            if (levels != null && _stateFavoriteIndicators.Contains(id))
            {
                // The levels pass through ClearSymbol before they replace the state's previous
                // levels.
                _stateFavoriteIndicators[id].IndicatorLevels = ClientCollectionFunctionType.ClearSymbol(levels);
            }
            return id;
        }

        /// <summary>
        /// Обновляет параметры состояния
        /// </summary>
        /// <returns>Id изменяемого элемента</returns>
        private Guid UpdateStateProp()
        {
            // Uses the same precedence again, reading the parameter array from the description
            // model's or the running indicator's Properties.
            Parameter[] parameters = null;
            Guid id = Guid.Empty;
            if (_indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator != null)
            {
                parameters = _indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator.Model.Properties
                    .Parameters;
                id = _indicatorsViewModel.SelectedIndicatorsTabVm.SelectedIndicator.Model.Id;
            }
            else if (_indicatorsViewModel.SelectedIndicator != null)
            {
                parameters = _indicatorsViewModel.SelectedIndicator.IndicatorModel.Properties
                    .Parameters;
                id = _indicatorsViewModel.SelectedIndicator.IndicatorModel.Info.Id;

            }
            if (parameters != null && _stateFavoriteIndicators.Contains(id))
            {
                _stateFavoriteIndicators[id].Parameters =
                    ClientCollectionFunctionType.FreeDatabase(parameters);
            }
            return id;
        }

        /// <summary>
        /// The three handlers below serve description view models and only update the stored state.
        /// The returned Id is discarded, so no favourite-tab rebuild follows.
        /// </summary>
        private void OnChangedSerie(object sender, EventArgs e)
        {
            UpdateStateSeries();
        }

        private void OnChangedLevel(object sender, EventArgs e)
        {
            UpdateStateLevels();
        }

        private void OnChangedProperties(object sender, EventArgs e)
        {
            UpdateStateProp();
        }

        /// <summary>
        /// Added levels trigger a state update and get a property handler; removed levels lose it.
        /// Removal also triggers a state update.
        /// </summary>
        private void OnCollectionChangedLevels(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // One handler serves collections at two depths: the view model's Levels, whose items
            // are LevelsParameter, and each LevelsParameter's own Levels, whose items are level
            // view models. Type tests tell the two apart.
            if(e.NewItems != null)
            {
                // The state is refreshed once per batch, before any handlers are attached; the
                // update rereads the model, not the added items.
                OnChangedLevel(sender, EventArgs.Empty);
                foreach(Object item in e.NewItems)
                {
                    IndicatorLevelViewModel i = item as IndicatorLevelViewModel;
                    if(i != null)
                    { 
                        // OnChangedLevel takes EventArgs, so it also fits PropertyChanged, whose
                        // argument type derives from EventArgs.
                        i.PropertyChanged += OnChangedLevel;
                    }
                    LevelsParameter lp = item as LevelsParameter;
                    if(lp != null)
                    {
                        // A newly added LevelsParameter has its inner collection and its existing
                        // levels hooked, in the same way Subscribe does it.
                        lp.Levels.CollectionChanged += OnCollectionChangedLevels;
                        foreach(IndicatorLevelViewModel info in lp.Levels)
                        {
                            info.PropertyChanged += OnChangedLevel;
                        }
                    }
                }
            }
            // A replace notification carries both new and old items, so in that case the state is
            // refreshed twice.
            if(e.OldItems != null)
            {
                OnChangedLevel(sender, EventArgs.Empty);
                foreach(Object item in e.OldItems)
                {
                    IndicatorLevelViewModel i = item as IndicatorLevelViewModel;
                    if(i != null)
                    {  
                        i.PropertyChanged -= OnChangedLevel;
                    }
                }
            }
        }

        /// <summary>
        /// Подписывает на отслеживание вью-модели
        /// </summary>
        /// <param name="indicatorState">Состояние индикатора</param>
        /// <param name="indicatrInfo">Описатель индикатора</param>
        public void Subscribe(IndicatorState indicatorState, IndicatorInfoVm indicatrInfo)
        {
            // A state is added only when none exists for the Id; an already stored state is kept
            // and the passed one is not stored.
            if (!_stateFavoriteIndicators.Contains(indicatrInfo.Model.Id))
            {
                _stateFavoriteIndicators.Add(indicatorState);
            }
            _indicators.Add(indicatrInfo);
            // Hooks levels at both depths: the outer collection for added or removed
            // LevelsParameter entries, and each existing LevelsParameter's list and its level view
            // models.
            indicatrInfo.Levels.CollectionChanged += OnCollectionChangedLevels;
            
            foreach(IBaseParameter level in indicatrInfo.Levels)
            {
                LevelsParameter l = level as LevelsParameter;
                if(l != null)
                {
                    l.Levels.CollectionChanged += OnCollectionChangedLevels;
                    foreach(IndicatorLevelViewModel info in l.Levels)
                    {
                        info.PropertyChanged += OnChangedLevel;
                    }
                }
            }

            // Parameter edits arrive through the Properties Changed event; series handlers go only
            // to the series present at this moment.
            indicatrInfo.Model.Properties.Changed += OnChangedProperties;
            foreach(SeriesProperties serie in indicatrInfo.Model.SeriesProperties)
            {
                serie.Changed += OnChangedSerie;
            }
        
        }

        /// <summary>
        /// Отписывает вью-модель от отслеживания
        /// </summary>
        /// <param name="indicatrInfo">Описатель индикатора</param>
        public void Unsubscribe(IndicatorInfoVm indicatrInfo)
        {

            // Nothing is unhooked for an indicator without a stored state.
            if (!_stateFavoriteIndicators.Contains(indicatrInfo.Model.Id))
            {
                return;
            }
            // While any started indicator shares this Id, the view model stays watched and its
            // state is kept. For example, two started copies give a count of 2 and the call
            // returns.
            Int32 count = _indicatorsViewModel.StartedIndicators.Count(startedInd => startedInd.Id == indicatrInfo.Model.Id);
            if(count > 0)
            {
                return;
            }
            _indicators.Remove(indicatrInfo);
            indicatrInfo.Levels.CollectionChanged -= OnCollectionChangedLevels;
            foreach(IBaseParameter level in indicatrInfo.Levels)
            {
                LevelsParameter l = level as LevelsParameter;
                if(l != null)
                {
                    l.Levels.CollectionChanged -= OnCollectionChangedLevels;
                    foreach(IndicatorLevelViewModel info in l.Levels)
                    {
                        info.PropertyChanged -= OnChangedLevel;
                    }
                }
            }

            indicatrInfo.Model.Properties.Changed -= OnChangedProperties;
            foreach(IndicatorLevel level in indicatrInfo.Model.Levels)
            {
                level.Changed -= OnChangedLevel;
            }
            foreach(SeriesProperties serie in indicatrInfo.Model.SeriesProperties)
            {
                serie.Changed -= OnChangedSerie;
            }
            // The state is removed last, after every handler has been detached.
            _stateFavoriteIndicators.Remove(_stateFavoriteIndicators[indicatrInfo.Model.Id]);   
        }

        /// <summary>
        /// Подписывает на изменение состояния индикатора (переключение серий, изменение уровней и параметров)
        /// </summary>
        /// <param name="indicator">Подписываемый индикатор</param>
        public void Subscribe(Indicator indicator)
        {
            // A running indicator is watched only when a state with its Id already exists, so the
            // Subscribe that takes a state must be called first.
            if (!_stateFavoriteIndicators.Contains(indicator.Info.Id))
            {
                return;
            }
            // The indicator's general Changed event is routed to the levels update.
            indicator.Changed += OnChangedLevelIndicator;
            indicator.Properties.Changed += OnChangedPropertiesIndicatror;
            // Only series that are visible at this moment are hooked.
            foreach(IIndicatorSeries serie in indicator.VisibleSeries)
            {
                serie.Changed += OnChangedSerieIndicator;
            }

        }

        /// <summary>
        /// Unlike the description-model handlers, these three also push the result into the
        /// favourites through UpdateFavorite.
        /// </summary>
        private void OnChangedPropertiesIndicatror(object sender, EventArgs e)
        {
            Guid id = UpdateStateProp();
            UpdateFavorite(id);
        }

        private void OnChangedSerieIndicator(object sender, EventArgs e)
        {
            Guid id = UpdateStateSeries();
            UpdateFavorite(id);
        }

        private void OnChangedLevelIndicator(object sender, EventArgs e)
        {
            Guid id = UpdateStateLevels();
            UpdateFavorite(id);
        }

        /// <summary>
        /// Обновляет строку в таблице избранных
        /// </summary>
        /// <param name="id">Id изменяемого индикатора</param>
        private void UpdateFavorite(Guid id)
        {
            // Acts only when a running indicator is selected. Its full state supplies levels,
            // series, parameters and groups, while name, version, location, type and range fields
            // come from the watched description model.
            if (_indicatorsViewModel.SelectedIndicator != null)
            {
                IndicatorState state = _indicatorsViewModel.SelectedIndicator.IndicatorModel.GetState();
                // The favourite-tab entry is looked up in the favourite tab's own list, separately
                // from the watched list.
                IndicatorInfoVm vmToUpdate = _indicatorsViewModel.FavoriteIndicatorsTabVm.Indicators.FirstOrDefault(i => i.Model.Id == id);
                // Both a favourite-tab entry and a watched view model with this Id must exist, and
                // the Id must be the running indicator's; otherwise nothing is updated.
                if (vmToUpdate != null && _indicatorsViewModel.SelectedIndicator.IndicatorModel.Info.Id == id && _indicators[id] != null)
                {
                    // Example: if the indicators tab has a selection with Id A while the running
                    // indicator has Id B, the update methods return A, the Id check fails and
                    // nothing is copied.
                    _indicators[id].Model.SetState(new IndicatorInfoState()
                    {
                        Description = _indicators[id].Model.Description,
                        Id = _indicators[id].Model.Id,
                        IndicatorLevels = state.IndicatorLevels,
                        Series = state.Series,
                        Parameters = state.Parameters,
                        Name = _indicators[id].Model.Name,
                        LevelsAllowed = _indicators[id].Model.LevelsAllowed,
                        Location = _indicators[id].Model.Location,
                        TypeName = _indicators[id].Model.TypeName,
                        MaxValue = _indicators[id].Model.MaxValue,
                        MinValue = _indicators[id].Model.MinValue,
                        Precision = _indicators[id].Model.Precision,
                        TypeAssemblyName = _indicators[id].Model.TypeAssemblyName,
                        Version = _indicators[id].Model.Version,
                        ParametersGroups = state.ParametersGroups

                    });
                    // SetData disposes and rebuilds the favourite-tab view model's collections, so
                    // any references held to its old series, levels or sets become stale.
                    vmToUpdate.SetData();
                }
            }
        }

        /// <summary>
        /// Detaches the same handlers as Subscribe(Indicator) without checking for a stored state;
        /// series are taken from the currently visible list.
        /// </summary>
        public void Unsubscribe(Indicator indicator)
        {
            indicator.Changed -= OnChangedLevelIndicator;
            indicator.Properties.Changed -= OnChangedPropertiesIndicatror;
            foreach (IIndicatorSeries serie in indicator.VisibleSeries)
            {
                serie.Changed -= OnChangedSerieIndicator;
            }
        }
    }
}
