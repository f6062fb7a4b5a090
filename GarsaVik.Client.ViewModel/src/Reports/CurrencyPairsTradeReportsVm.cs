/*
 * Keeps the per-symbol filter rows of the currency-pair report and the master "all symbols" check
 * box. Rows are rebuilt from filtered positions through SymbolTableMath. Each row carries its
 * checked state, total profit and share of positions. A change to the master check box or to any
 * row calls the owner's _updateData(true) callback. The owner then asks CheckPosition whether a
 * position passes the filter. Two flags stop the master setter and the row handler from calling
 * each other in a loop.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using global::Model;
    using IDomainEventManager = global::Model.IEventManager;
    using global::Model.Client;
    using GarsaVik.Client.ViewModel.Reports.ReportModel;
    using GarsaVik.Model.Client.Trade;
    

    public sealed class CurrencyPairsTradeReportsVm : ViewModelBase
    {
        private bool _allSymbolsChecked;
        /// <summary>
        /// True while a row's Checked change is being copied into the master flag, so the master
        /// setter does not push the value back to every row.
        /// </summary>
        private bool _isSymbolsItemStateChanged;
        /// <summary>
        /// True while the master setter writes Checked on each row, so the row handler skips
        /// recomputing the master.
        /// </summary>
        private bool _isAllSymbolChanged;
        private readonly IInstrumentsProcessor _instrumentsProcessor;
        private readonly Action<bool?> _updateData;

        public CurrencyPairsTradeReportsVm(IInstrumentsProcessor instrumentsProcessor, Action<bool?> updateData, IDomainEventManager domainEventManager)
            :base(domainEventManager)
        {
            _instrumentsProcessor = instrumentsProcessor;
            _updateData = updateData;
            // On login the rows are dropped and a Symbols change is raised. The next Update with a
            // non-null flag rebuilds them.
            DomainEventManager.Subscribe<AccountLoggedInDomainEvent>(OnAccountLoggedIn);
        }

        public ICollection<SymbolItemVm> Symbols { get; private set; }

        public bool AllSymbolsChecked
        {
            get
            {
                return _allSymbolsChecked;
            }
            set
            {
                if (_allSymbolsChecked != value)
                {
                    _allSymbolsChecked = value;
                    // Rows are overwritten only when the change started at the master box, not
                    // when a row handler recomputed it.
                    if (!_isSymbolsItemStateChanged)
                    {
                        _isAllSymbolChanged = true;
                        if (Symbols != null)
                        {
                            foreach (var symbol in Symbols)
                            {
                                symbol.Checked = _allSymbolsChecked;
                            }
                        }

                        _isAllSymbolChanged = false;
                    }

                    // Runs for both sources of change. When unchecking one row clears the master,
                    // the callback runs here and again in the row handler, so twice in total.
                    _updateData(true);
                    OnPropertyChanged("AllSymbolsChecked");
                }
            }
        }

        private void OnAccountLoggedIn(AccountLoggedInDomainEvent obj)
        {
            ClearAll();
            RefreshData();
        }

        private ICollection<SymbolItemVm> ReloadSymbolsList(bool? allChecked, IEnumerable<IPosition> filteredPositions, bool isIpamm, string valueFormat)
        {
            var symbols = new Collection<SymbolItemVm>();
            // Materialised once, because the list is checked and then filtered.
            var closedPositions = filteredPositions as IList<IPosition> ?? filteredPositions.ToList();
            if (closedPositions.Any())
            {
                // Pending and partially filled positions are left out of the per-instrument
                // statistics.
                var tupleList = SymbolTableMath.CalulateProfitAndPercent(closedPositions.Where(msp => (msp.State != PositionState.Pending && msp.State != PositionState.PartiallyFilled)).ToList(), isIpamm);
                foreach (var itemTuple in tupleList)
                {
                    // Instruments the processor returns as null get no row.
                    var instr = _instrumentsProcessor.Instruments[itemTuple.Item3];
                    if (instr == null)
                        continue;
                    var itemChecked = true;
                    // With no explicit flag, a row keeps the checked state of the old row that has
                    // the same name, and new symbols start checked. Update makes sure Symbols is
                    // non-null on this path.
                    if (!allChecked.HasValue)
                    {
                        var itemVm = Symbols.FirstOrDefault(s => s.Symbol == instr.Name);
                        if (itemVm != null)
                            itemChecked = itemVm.Checked;
                    }
                    else
                    {
                        // An explicit flag overrides every row. For example, false unchecks all
                        // rebuilt rows.
                        itemChecked = allChecked.Value;
                    }

                    var symbolVm = new SymbolItemVm
                        {
                            Checked = itemChecked,
                            Symbol = instr.Name,
                            ToolTip = instr.Description,
                            Amount = new AmountWithWidthVm
                                {
                                    Value = itemTuple.Item2
                                },
                            Profit = itemTuple.Item1,
                            InstrumentId = instr.Id,
                        };
                    // Subscribed only after the initializer has set Checked, so building the rows
                    // fires no handler. ClearAll removes the subscription.
                    symbolVm.PropertyChanged += OnPropertyChangedSymbolItem;
                    symbols.Add(symbolVm);
                }
            }
        
            // The old rows are detached and Symbols set to null only after their states have been
            // read. Update then assigns the new list.
            ClearAll();
            return symbols;
        }

        public void ClearAll()
        {
            if (Symbols == null)
                return;
            foreach(var item in Symbols)
            {
                item.PropertyChanged -= OnPropertyChangedSymbolItem;
            }
            Symbols = null;
        }

        public void Update(IEnumerable<IPosition> filteredPositions, bool isIpamm, bool? allSymbolslChecked, string valueFormat)
        {
            // A null flag with no existing rows leaves no states to carry over, so nothing is
            // rebuilt.
            if (!allSymbolslChecked.HasValue && Symbols == null)
                return;

            Symbols = ReloadSymbolsList(allSymbolslChecked, filteredPositions, isIpamm, valueFormat);
            // Only true is pushed to the master. With false, the rows are already unchecked but
            // AllSymbolsChecked keeps its old value.
            if (allSymbolslChecked.HasValue && allSymbolslChecked.Value)
            {
                AllSymbolsChecked = true;
            }

            RefreshData();
        }

        public void RefreshData()
        {
            // Raises the change notification only. The rows themselves are not rebuilt.
            OnPropertyChanged("Symbols");
        }

        private void OnPropertyChangedSymbolItem(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                _isSymbolsItemStateChanged = true;
                if (!_isAllSymbolChanged)
                {
                    // The master becomes true only when every row is checked.
                    AllSymbolsChecked = Symbols.All(symbols => symbols.Checked);
                }
                _isSymbolsItemStateChanged = false;
                _updateData(true);
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            DomainEventManager.Unsubscribe<AccountLoggedInDomainEvent>(OnAccountLoggedIn);
            ClearAll();
        }

        public bool CheckPosition(IPositionBase position, bool pending)
        {
            // Before any rows exist, every position passes.
            if (Symbols == null)
                return true;

            var instr = _instrumentsProcessor.Instruments[position.InstrumentId];
            // A position whose instrument cannot be resolved is always rejected.
            if (instr == null)
                return false;

            var symbol = Symbols.FirstOrDefault(s => s.Symbol == instr.Name);
            if (symbol != null)
                return symbol.Checked;
            // An instrument without a row passes or fails according to the caller's pending
            // argument.
            return pending;
        }
    }
}
