/*
 * Builds the checkable list of trade sources for automatic-system reports. The list has one fixed
 * manual-trades entry, then one entry per strategy id found in history records, labelled with a
 * name taken from a record comment or, failing that, the id text. SetAutomaticAdviserNames gathers
 * the ids and names, and Update rebuilds TradeSystemsData from them. Each rebuilt item is wired
 * back to OnPropertyChangedOptionsItemStates, so single toggles keep AllOptionsChecked in step,
 * and both paths end in the _updateData(false) callback. A login event resets the list to the
 * manual entry alone, and the name cache is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GarsaVik.Client.ViewModel.Reports.BalanceChart;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Reports
{
    public sealed class AutomaticSystemReportsVm : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Callback invoked with false after a change of AllOptionsChecked and after each single
        /// item toggle; the class passes no other value.
        /// </summary>
        private readonly Action<bool?> _updateData;
        /// <summary>
        /// Strategy ids in the order their groups first appear in the last non-empty input to
        /// SetAutomaticAdviserNames; null ids never enter it.
        /// </summary>
        private readonly List<Guid> _automaticAdviserIds = new();
        private IEnumerable<BalanceDataItemVm> _tradeSystemsData;
        private bool _allOptionsChecked;
        
        /// <summary>
        /// True only while OnPropertyChangedOptionsItemStates writes AllOptionsChecked. It tells
        /// the setter not to rebuild the list, which would replace the items and overwrite the
        /// toggle just made.
        /// </summary>
        bool _isOptionsItemStateChanged;
        
        /// <summary>
        /// Static, so a name parsed by any instance is reused by all, and
        /// FillTestingReportsNamesDictionary clearing it affects all of them; an id keeps its name
        /// until that clear.
        /// </summary>
        static readonly Dictionary<Guid, string> AdviserNamesDictionary = new();
        
        #endregion
        
        #region Constructors

        public AutomaticSystemReportsVm(Action<bool?> updateData, IEventManager domainEventManager)
            : base(domainEventManager)
        {
            _updateData = updateData;
            _allOptionsChecked = true;
            // OnDispose passes this same method to ResolveAddin.
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggeIn);
        }

        #endregion

        #region Properties

        public IEnumerable<BalanceDataItemVm> TradeSystemsData
        {
            get => _tradeSystemsData;
            private set
            {
                _tradeSystemsData = value;
                OnPropertyChanged(nameof(TradeSystemsData));
            }
        }

        public bool AllOptionsChecked
        {
            get => _allOptionsChecked;
            private set
            {
                // An equal value returns at once, so no rebuild, notification or callback happens.
                if (_allOptionsChecked == value) return;

                _allOptionsChecked = value;
                // After a single item toggle the items already hold the user's choices, so they
                // are kept. Otherwise Update rebuilds every item with Checked equal to the new
                // value, because the field was set just above: true checks all, false unchecks
                // all.
                if (!_isOptionsItemStateChanged)
                {
                    Update(_allOptionsChecked);
                }
                OnPropertyChanged(nameof(AllOptionsChecked));
                _updateData(false);
            }
        }
        
        List<Guid> AutomaticAdviserIds => _automaticAdviserIds;

        #endregion

        #region Event Handlers

        private void OnAccountLoggeIn(AccountLoggedInEvent obj)
        {
            // ClearAll leaves the field false and empties the ids, so the rebuild yields only the
            // manual-trades item, checked. The field is written directly, skipping the setter's
            // rebuild and callback, so its change is raised by hand.
            ClearAll();
            _allOptionsChecked = true;
            Update(true);
            OnPropertyChanged(nameof(AllOptionsChecked));
        }
        
        /// <summary>
        /// The manual-trades item comes first with a null StrategyId, then one item per id in the
        /// given order; an id with no cached name shows its Guid text. ReloadOptionsList overwrites
        /// the Checked values set here.
        /// </summary>
        private static IEnumerable<BalanceDataItemVm> GetTradeSystemsDataItems(
            IEnumerable<Guid> automaticAdviserIds)
        {
            var items = new List<BalanceDataItemVm>();
            var manual = new BalanceDataItemVm
                         {
                             Checked = true,
                             Description = ResourcesReports.ReportsViewModel_ManualTrades,
                             StrategyId = null
                         };
            manual.IsPartiallyVisible = false;
            items.Add(manual);

            foreach (var automaticAdviserId in automaticAdviserIds)
            {
                var result = AdviserNamesDictionary.TryGetValue(automaticAdviserId, out var adviserName);
                var item = new BalanceDataItemVm
                           {
                               Checked = true,
                               Description = result ? adviserName : automaticAdviserId.ToString(),
                               StrategyId = automaticAdviserId
                           };
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Copies the items into a new list and sets every Checked to allChecked before subscribing
        /// to each item, so these assignments never reach OnPropertyChangedOptionsItemStates.
        /// </summary>
        private List<BalanceDataItemVm> ReloadOptionsList(
            IEnumerable<BalanceDataItemVm> tradeSystemsData,
            bool allChecked)
        {
            var newOptions = new List<BalanceDataItemVm>();

            var balanceDataItemVms = tradeSystemsData as IList<BalanceDataItemVm> ?? tradeSystemsData.ToList();
            if (tradeSystemsData != null && balanceDataItemVms.Any())
            {
                newOptions = new List<BalanceDataItemVm>(balanceDataItemVms);

                foreach (var option in newOptions)
                {
                    option.Checked = allChecked;
                    option.PropertyChanged += OnPropertyChangedOptionsItemStates;
                }
            }

            return newOptions;
        }

        /// <summary>
        /// Example with three checked items: unchecking one makes All false, so AllOptionsChecked
        /// turns false without a rebuild. Checking it again turns it back to true. Other property
        /// names are ignored.
        /// </summary>
        private void OnPropertyChangedOptionsItemStates(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(BalanceDataItemVm.Checked))
            {
                _isOptionsItemStateChanged = true;

                if(TradeSystemsData != null)
                    AllOptionsChecked = TradeSystemsData.All(balanceDataItems => balanceDataItems.Checked);

                _isOptionsItemStateChanged = false;
                _updateData(false);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Detaches the handler from the current items so they no longer drive this instance, then
        /// empties the ids and the list. The field is written directly, so no rebuild or callback
        /// runs, while setting TradeSystemsData to null raises its change.
        /// </summary>
        public void ClearAll()
        {
            if (TradeSystemsData != null)
            {
                foreach (var tradeSystemOption in TradeSystemsData)
                {
                    tradeSystemOption.PropertyChanged -= OnPropertyChangedOptionsItemStates;
                }
            }
            _allOptionsChecked = false;
            _automaticAdviserIds.Clear();
            TradeSystemsData = null;
        }

        #endregion
        
        #region Overrides

        protected override void OnDispose()
        {
            base.OnDispose();
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggeIn);
            ClearAll();
        }

        #endregion
        
        #region Methods

        private void Update(bool? allOptionsChecked)
        {
            var tradeSystemsData = GetTradeSystemsDataItems(AutomaticAdviserIds);
            // Example: field false and argument null give false, so all items start unchecked;
            // field false and argument true give true. The result replaces the previous collection
            // with a new ObservableCollection.
            var isOptionsCheckedAll = _allOptionsChecked || (allOptionsChecked != null && allOptionsChecked.Value);
            TradeSystemsData = new ObservableCollection<BalanceDataItemVm>(
                ReloadOptionsList(tradeSystemsData, isOptionsCheckedAll));
        }

        public void SetAutomaticAdviserNames(
            IEnumerable<IHistoryRecord> filteredPositions,
            bool? allOptionsChecked)
        {
            // Empty input returns before anything is cleared, so the previous ids and list stay as
            // they were.
            if (!filteredPositions.Any())
                return;

            AutomaticAdviserIds.Clear();

            // GroupBy keeps the order in which each StrategyId first appears. The null group is
            // skipped below because the fixed first item already represents manual trades.
            var groups = filteredPositions.GroupBy(p => p.StrategyId)
                .ToList();

            foreach (var groupedPositions in groups)
            {
                var id = groupedPositions.First().StrategyId;
                if (id == null)
                    continue;

                FillNamesDictionary(groupedPositions.ToList());

                AutomaticAdviserIds.Add(id.Value);
            }

            // If the property was false, its setter already rebuilds and fires the callback.
            // Update below runs in any case, which is why the ids are gathered before this point.
            if (allOptionsChecked != null && allOptionsChecked.Value)
            {
                AllOptionsChecked = true;
            }

            Update(allOptionsChecked);
        }

        /// <summary>
        /// Caches at most one name per id, from the first record whose Comment starts with "[": the
        /// text up to the next "]". Example: "[Alpha] x" gives start 1, end 6 and the name "Alpha".
        /// If no such record or no "]" is found, nothing is cached, so a later call tries again.
        /// </summary>
        void FillNamesDictionary(List<IHistoryRecord> positions)
        {
            var id = positions.First().StrategyId;
            if (id != null && AdviserNamesDictionary.ContainsKey(id.Value))
                return;

            var refPosition = positions.FirstOrDefault(x =>
                !string.IsNullOrWhiteSpace(x.Comment) && x.Comment.StartsWith("["));
            if (refPosition == null) return;

            var comment = refPosition.Comment;

            var start = comment.IndexOf("[", StringComparison.Ordinal) + 1;
            var end = comment.IndexOf("]", start, StringComparison.Ordinal);
            if (end < 0) return;
            var name = comment.Substring(start, end - start);

            if (refPosition.StrategyId != null && !AdviserNamesDictionary.ContainsKey(refPosition.StrategyId.Value))
            {
                AdviserNamesDictionary.Add(refPosition.StrategyId.Value, name);
            }
        }

        /// <summary>
        /// Empties the shared cache for every instance, keeps only this pair, then rebuilds with
        /// all items checked; AllOptionsChecked itself is neither changed nor raised.
        /// </summary>
        public void FillTestingReportsNamesDictionary(Guid strategyId, string strategyName)
        {
            AdviserNamesDictionary.Clear();
            AdviserNamesDictionary.Add(strategyId, strategyName);

            Update(true);
        }

        #endregion
    }
}
