/*
 * Holds the list of available indicator view models and the tab's current selection. It remembers
 * the last non-null selection so that the tab can restore it later. The list is copied once from
 * the given sequence into an observable collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    /// <summary>
    /// View-модель таба "Доступные индикаторы"
    /// </summary>
    public sealed class IndicatorsTabViewModel : ViewModelBase
    {
        private IndicatorInfoVm _selectedIndicator;
        private readonly ObservableCollection<IndicatorInfoVm> _indicators;
        private IndicatorInfoVm _lastSelectedIndicator;

        public IndicatorsTabViewModel(IEnumerable<IndicatorInfoVm> indicators)
        {
            _indicators = new ObservableCollection<IndicatorInfoVm>(indicators);
        }

        #region Public properties

        public IndicatorInfoVm SelectedIndicator
        {
            get { return _selectedIndicator; }
            set
            {
                // Setting the same value does nothing. Setting null clears the selection but keeps
                // the remembered one.
                if (Equals(value, _selectedIndicator))
                {
                    return;
                }
                _selectedIndicator = value;
                if(_selectedIndicator != null)
                    _lastSelectedIndicator = _selectedIndicator;
                OnPropertyChanged("SelectedIndicator");
            }
        }

        public ObservableCollection<IndicatorInfoVm> Indicators
        {
            get { return _indicators; }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Order of choice: clear forces no selection; otherwise the last non-null selection is
        /// used, then the first indicator; with an empty list nothing changes.
        /// </summary>
        internal void RestoreSelectedIndicator(bool clear)
        {
            if (clear)
            {
                SelectedIndicator = null;
                return;
            }
            if (_lastSelectedIndicator != null)
            {
                SelectedIndicator = _lastSelectedIndicator;
                return;
            }
            if (Indicators.Count > 0)
            {
                SelectedIndicator = Indicators[0];
            }
        }

        /// <summary>
        /// Picks the first indicator and ignores the remembered one; an empty list leaves the
        /// selection unchanged.
        /// </summary>
        internal void SelectDefaultIndicator()
        {
            if (_indicators.Count > 0)
            {
                SelectedIndicator = _indicators[0];
            }
        }

        #endregion
    }
}
