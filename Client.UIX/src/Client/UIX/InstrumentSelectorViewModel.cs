/*
 * Mirrors the instruments of an IInstrumentsVm as context menu items, one per instrument Id, each
 * bound to one shared select command with the Id as its parameter. The constructor subscribes to
 * the source collection's CollectionChanged before seeding the menu, and OnDispose detaches that
 * handler. Choosing an item clears edit mode, closes the popup and forwards the Id to the
 * callback. It then recomputes IsSelectedInstrumentAvailable from Content, when Content is a
 * ChartView. The same recompute runs whenever an InstrumentsAddedEvent comes through the domain
 * event manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.Chart;
using Model;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Market;

namespace Client.UIX
{
    /// <summary>
    /// Represents the instrument selector view-model.
    /// </summary>
    internal class InstrumentSelectorViewModel : ViewModelBase
    {
        private bool popupIsOpen;
        private readonly IInstrumentsVm instrumentsVm;
        /// <summary>
        /// OnSelectInstrument calls this with the chosen instrument Id and always passes false as
        /// the second argument.
        /// </summary>
        private readonly Action<Guid, bool> selectCallback;
        private object content;
        /// <summary>
        /// Each item's CommandParameter holds the instrument Guid, and CreateMenuItem keeps at most
        /// one item per Id.
        /// </summary>
        private readonly ObservableCollection<ContextMenuItemViewModel> instruments = new ObservableCollection<ContextMenuItemViewModel>();
        private string backgroundText;
        private ICommand selectInstrumentCommand;
        private bool isBackgroundMode;
        private bool isEditMode;
        /// <summary>
        /// Starts true, so nothing is shown as unavailable until
        /// UpdateIsSelectedInstrumentAvailable has run against a ChartView.
        /// </summary>
        private bool isSelectedInstrumentAvailable = true;

        /// <summary>
        /// The cast to INotifyCollectionChanged requires the source Instruments collection to raise
        /// collection events, or the constructor throws.
        /// </summary>
        public InstrumentSelectorViewModel(global::Model.IEventManager state, IInstrumentsVm instrumentsVm, Action<Guid, bool> selectCallback)
            : base(state)
        {
            this.instrumentsVm = instrumentsVm;
            this.selectCallback = selectCallback;

            ((INotifyCollectionChanged) instrumentsVm.Instruments).CollectionChanged += InstrumentsCollectionChanged;
            
            // Seeds the menu from the instruments already present, because the handler only reacts
            // to later changes.
            foreach (InstrumentVm instrumentVm in instrumentsVm.Instruments)
                CreateMenuItem(instrumentVm);
        }

        internal ICommand SelectInstrumentCommand
        {
            get
            {
                // Created once and shared, so every menu item carries the same command instance;
                // each item differs only by its CommandParameter.
                return selectInstrumentCommand
                       ?? (selectInstrumentCommand = new TypedCommand<Guid>(OnSelectInstrument, null));
            }
        }

        public string BackgroundText
        {
            get { return backgroundText; }
            set { backgroundText = value; }
        }

        public object Content
        {
            get { return content; }
            set
            {
                // Setting the same object again raises no notification.
                if (Equals(value, content)) return;

                content = value;
                OnPropertyChanged("Content");
            }
        }

        public bool IsEditMode
        {
            get { return isEditMode; }
            set
            {
                if (isEditMode == value) return;

                isEditMode = value;
                OnPropertyChanged("IsEditMode");

                // Raised after the property notification, and only when the value actually
                // changed.
                if (IsEditModeChanged != null)
                    IsEditModeChanged(this, EventArgs.Empty);
            }
        }

        public bool IsBackgroundMode
        {
            get { return isBackgroundMode; }
            set
            {
                if (isBackgroundMode == value) return;

                isBackgroundMode = value;
                OnPropertyChanged("IsBackgroundMode");
            }
        }

        /// <summary>
        /// Gets the available instruments to select.
        /// </summary>
        public ObservableCollection<ContextMenuItemViewModel> Instruments
        {
            get { return instruments; }
        }

        public bool PopupIsOpen
        {
            get { return popupIsOpen; }
            set
            {
                if (popupIsOpen == value) return;

                popupIsOpen = value;
                OnPropertyChanged("PopupIsOpen");
            }
        }

        public bool IsSelectedInstrumentAvailable
        {
            get { return isSelectedInstrumentAvailable; }
            set
            {
                if (isSelectedInstrumentAvailable == value) return;

                isSelectedInstrumentAvailable = value;
                OnPropertyChanged("IsSelectedInstrumentAvailable");
            }
        }

        /// <summary>
        /// Occurs if edit mode state is changed.
        /// </summary>
        public event EventHandler IsEditModeChanged;

        /// <summary>
        /// Handles the CollectionChanged event of the model object of the instrument.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="NotifyCollectionChangedEventArgs"/> that contains the event data.
        /// </param>
        private void InstrumentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset rebuilds the whole menu from the source. Replace and Move remove the old items
            // and then add the new ones, and CreateMenuItem appends at the end. A moved instrument
            // therefore ends up last in Instruments instead of at its new index.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    Instruments.Clear();

                    foreach (InstrumentVm instrument in instrumentsVm.Instruments)
                        CreateMenuItem(instrument);
                    break;
                case NotifyCollectionChangedAction.Add:
                    // Items that are not InstrumentVm are skipped, as in every other branch.
                    foreach (object addedInstrument in e.NewItems)
                    {
                        InstrumentVm instrument = addedInstrument as InstrumentVm;

                        if (instrument != null)
                            CreateMenuItem(instrument);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (object removedInstrument in e.OldItems)
                    {
                        InstrumentVm instrumentVm = removedInstrument as InstrumentVm;

                        if (instrumentVm != null)
                            RemoveInstrument(instrumentVm);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    foreach (object removedInstrument in e.OldItems)
                    {
                        InstrumentVm instrument = removedInstrument as InstrumentVm;

                        if (instrument != null)
                            RemoveInstrument(instrument);
                    }

                    foreach (object addedInstrument in e.NewItems)
                    {
                        InstrumentVm instrument = addedInstrument as InstrumentVm;

                        if (instrument != null)
                            CreateMenuItem(instrument);
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates a new menu item as required by the ui.
        /// </summary>
        /// <param name="instrument">
        /// The instrument of which to create the ui menu item object.
        /// </param>
        private void CreateMenuItem(InstrumentVm instrument)
        {
            // Check if there is already an instrument in the collection with the id of the instrument.
            // If not the instrument will be added now.
            if (!Instruments.All(m => (Guid) m.CommandParameter != instrument.Id))
                return;

            // Content shows the symbol and ToolTip the description. The Id stored in
            // CommandParameter is what the duplicate check above and RemoveInstrument cast back to
            // Guid. For example, if an item with Id X already exists, All returns false and no
            // second item is added.
            Instruments.Add(new ContextMenuItemViewModel
            {                
                Content  = instrument.Symbol,
                ToolTip  = instrument.Description,
                Command  = SelectInstrumentCommand,
                CommandParameter = instrument.Id
            });
        }

        /// <summary>
        /// Removes an instrument from the ui collection.
        /// </summary>
        /// <param name="instrument">
        /// The instrument to remove.
        /// </param>
        private void RemoveInstrument(InstrumentVm instrument)
        {
            // Find the menu item of the instrument.
            ContextMenuItemViewModel instrumentMenuItem = Instruments.SingleOrDefault(m => (Guid) m.CommandParameter == instrument.Id);

            // SingleOrDefault returns null for an Id that is not in the menu, so removing an
            // unknown instrument does nothing. A duplicate Id would make it throw, which the check
            // in CreateMenuItem prevents.
            if (instrumentMenuItem != null)
                Instruments.Remove(instrumentMenuItem);
        }

        /// <summary>
        /// Unsubscribes from the collection event.
        /// </summary>
        protected override void OnDispose()
        {
            ((INotifyCollectionChanged) instrumentsVm.Instruments).CollectionChanged -= InstrumentsCollectionChanged;

            // The handler is detached before the base disposal runs.
            base.OnDispose();
        }

        /// <summary>
        /// The event data is ignored, so any InstrumentsAddedEvent triggers a recompute.
        /// </summary>
        private void OnChangeLayoutFormat(global::Model.Client.InstrumentsAddedEvent layoutType)
        {
            UpdateIsSelectedInstrumentAvailable();
        }
        
        protected override void SubscribeToEvents()
        {
            // Registers OnChangeLayoutFormat for InstrumentsAddedEvent; UnsubscribeFromEvents
            // passes the same handler.
            DomainEventManager.ShowPane<global::Model.Client.InstrumentsAddedEvent>(OnChangeLayoutFormat);
        }

        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.ResolveAddin<global::Model.Client.InstrumentsAddedEvent>(OnChangeLayoutFormat);
        }

        private void UpdateIsSelectedInstrumentAvailable()
        {
            // If Content is not a ChartView, the flag keeps its last value. If the chart's
            // InstrumentId is no longer among the instruments, the flag becomes false.
            ChartView chartState = Content as ChartView;

            if (chartState != null)
                IsSelectedInstrumentAvailable = instrumentsVm.Instruments.Any(m => m.Id == chartState.ViewModel.InstrumentId);
        }

        #region Commands

        private void OnSelectInstrument(Guid id)
        {
            // Edit mode and the popup are closed before the callback runs. IsEditMode = false also
            // raises IsEditModeChanged when edit mode was on.
            IsEditMode = false;
            PopupIsOpen = false;

            selectCallback(id, false);

            // Runs after the callback, so the flag reflects Content as it stands once the
            // selection has been handled.
            UpdateIsSelectedInstrumentAvailable();
        }
        #endregion
    }
}
