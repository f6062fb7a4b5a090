namespace Client.Chart
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Input;
	using Client.Contracts;
	using GarsaVik.Client.ViewModel.Chart;
	using GarsaVik.Client.ViewModel.ContextMenu;
	using Model;
	using Model.Client;
	using GarsaVik.Client.ViewModel;
	using GarsaVik.Client.ViewModel.Market;
	using Common.UI;

	/// <summary>
	///   Defines the SymbolLegendViewModel type.
	/// </summary>
	internal sealed class SymbolLegendViewModel : ViewModelBase
	{
		private string selectedInstrumentName;
		private bool isReplaceChartPopupOpen;
		private readonly ObservableCollection<ContextMenuItemViewModel> instruments = new ObservableCollection<ContextMenuItemViewModel>();
		private readonly IChartViewModel chartViewModel;
		private readonly IInstrumentsVm instrumentsViewModel;
		private readonly IChartViewManager chartViewManager;
		private readonly IContextMenuCommands contextMenuCommands;
		private ICommand selectInstrumentCommand;
		private bool availabilityOfSelectedInstrument = true;
		private bool isTesterChartView;
		private bool isTradeSystemChartView;
		private bool isTradeSystemActive;
		private bool isPaused;
		private bool isAskEnabled;

		/// <summary>
		/// Initializes a new instance of the <see cref="SymbolLegendViewModel"/> class.
		/// </summary>
		/// <param name="domainEventManager">The domain event manager.</param>
		/// <param name="chartViewModel">The instrument chart view model.</param>
		/// <param name="instrumentsViewModel">The instruments view model.</param>
		/// <param name="chartViewManager">The instrument chart view manager.</param>
		/// <param name="contextMenuCommands">The context menu commands.</param>
		public SymbolLegendViewModel(
			IEventManager domainEventManager, 
			IChartViewModel chartViewModel, 
			IInstrumentsVm instrumentsViewModel,
			IChartViewManager chartViewManager, 
			IContextMenuCommands contextMenuCommands)
			: base(domainEventManager)
		{
			this.contextMenuCommands = contextMenuCommands;
			this.chartViewManager = chartViewManager;
			this.instrumentsViewModel = instrumentsViewModel;
			this.IsAskEnabled = true;
			// Both flags are fixed here from the manager's runtime type and never change
			// afterwards, so their setters raise no change notification.
			this.IsTesterChartView = this.chartViewManager is TesterChartViewManager;
			this.IsTradeSystemChartView = this.chartViewManager is ITradeSystemManager;
			this.chartViewModel = chartViewModel;
			// The displayed name and availability are refreshed only when the chart's Name changes
			// or a selector message arrives. Until then SelectedInstrumentName stays null and
			// availability stays true.
			this.chartViewModel.RegisterPropertyChangedHandler(this.OnChartViewModelPropertyChanged, ViewModelExtension.GetNameFromExpression(() => this.chartViewModel.Name));
			// The handler is attached before the initial copy. A change made in between is
			// absorbed by the duplicate check in AddInstrument.
			((System.Collections.Specialized.INotifyCollectionChanged)this.instrumentsViewModel.Instruments).CollectionChanged += this.OnInstrumentsChanged;
			foreach (var instrument in instrumentsViewModel.Instruments)
			{
				this.AddInstrument(instrument);
			}

			// Only tester managers are listened to, because the ask/bid and active/paused state is
			// read from TesterChartViewManager. UnsubscribeFromEvents removes the handler under
			// the same type check.
			if (this.IsTesterChartView)
			{
				((TesterChartViewManager)this.chartViewManager).PropertyChanged += this.OnChartViewManagerPropertyChanged;
			}
		}

		/// <summary>
		///   Gets or sets a value indicating whether is instrument panel open.
		/// </summary>
		/// <value>
		///   <c>true</c> if is instruments panel open; otherwise, <c>false</c>.
		/// </value>
		public bool IsReplaceChartPopupOpen
		{
			get
			{
				return this.isReplaceChartPopupOpen;
			}

			set
			{
				if (value == this.isReplaceChartPopupOpen)
				{
					return;
				}

				this.isReplaceChartPopupOpen = value;
				this.OnPropertyChanged("IsReplaceChartPopupOpen");
			}
		}

		/// <summary>
		///     Gets the select instrument command.
		/// </summary>
		/// <value>
		///     The select instrument command.
		/// </value>
		public ICommand SelectInstrumentCommand
		{
			get
			{
				// The command is created once on first use, so every ContextMenuItemViewModel shares the same
				// instance and passes its own Id as the parameter.
				return this.selectInstrumentCommand ?? (this.selectInstrumentCommand = new TypedCommand<Guid>(this.ChangeInstrument));
			}
		}

		/// <summary>
		/// Gets the instruments.
		/// </summary>
		/// <value>
		/// The instruments.
		/// </value>
		public ObservableCollection<ContextMenuItemViewModel> Instruments
		{
			get
			{
				return this.instruments;
			}
		}

		/// <summary>
		/// Gets the context menu commands.
		/// </summary>
		/// <value>
		/// The context menu commands.
		/// </value>
		public IContextMenuCommands ContextMenuCommands
		{
			get
			{
				return this.contextMenuCommands;
			}
		}

		/// <summary>
		/// Gets the chart view manager.
		/// </summary>
		/// <value>
		/// The chart view manager.
		/// </value>
		public IChartViewManager ChartViewManager
		{
			get
			{
				return this.chartViewManager;
			}
		}

		/// <summary>
		/// Gets the instrument chart view model.
		/// </summary>
		/// <value>
		/// The instrument chart view model.
		/// </value>
		public IChartViewModel ChartViewModel
		{
			get
			{
				return this.chartViewModel;
			}
		}

		/// <summary>
		///   Gets or sets the name of the selected instrument.
		/// </summary>
		/// <value>
		///   The name of the selected instrument.
		/// </value>
		public string SelectedInstrumentName
		{
			get
			{
				return this.selectedInstrumentName;
			}

			set
			{
				if (this.selectedInstrumentName == value)
				{
					return;
				}

				this.selectedInstrumentName = value;
				this.OnPropertyChanged("SelectedInstrumentName");
			}
		}

		/// <summary>
		///   Gets or sets a value indicating whether the selected instrument is available.
		/// </summary>
		public bool IsSelectedInstrumentAvailable
		{
			get
			{
				return this.availabilityOfSelectedInstrument;
			}

			set
			{
				if (this.availabilityOfSelectedInstrument == value)
				{
					return;
				}

				this.availabilityOfSelectedInstrument = value;
				this.OnPropertyChanged("IsSelectedInstrumentAvailable");
			}
		}

		/// <summary>
		/// Gets a value indicating whether current  chart type is tester.
		/// </summary>
		/// <value>
		///   <c>true</c> if chart is tester; otherwise, <c>false</c>.
		/// </value>
		public bool IsTesterChartView
		{
			get
			{
				return this.isTesterChartView;
			}

			private set
			{
				this.isTesterChartView = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether current chart type is trade system.
		/// </summary>
		/// <value>
		///   <c>true</c> if chart is trade system; otherwise, <c>false</c>.
		/// </value>
		public bool IsTradeSystemChartView
		{
			get
			{
				return this.isTradeSystemChartView;
			}

			private set
			{
				this.isTradeSystemChartView = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether current trade system is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if trade system is active; otherwise, <c>false</c>.
		/// </value>
		public bool IsTradeSystemActive
		{
			get
			{
				return this.isTradeSystemActive;
			}

			private set
			{
				if (value == this.isTradeSystemActive)
				{
					return;
				}

				this.isTradeSystemActive = value;
				this.OnPropertyChanged("IsTradeSystemActive");
			}
		}

		/// <summary>
		///   Gets a value indicating whether test system session has been paused.
		/// </summary>
		/// <value>
		/// <c>true</c> if session has been paused; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Test system session is active when either <see cref="IsTradeSystemActive"/> or <see cref="IsPaused"/> is true.
		/// </remarks>
		public bool IsPaused
		{
			get
			{
				return this.isPaused;
			}

			private set
			{
				if (value == this.isPaused)
				{
					return;
				}

				this.isPaused = value;
				this.OnPropertyChanged("IsPaused");
			}
		}

		private void OnChartViewManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The manager's property names are compared with this class's own property names. The
			// branches work only while both classes use the same names for IsAskEnabled,
			// IsTradeSystemActive and IsPaused.
			if (e.PropertyName == ViewModelExtension.GetNameFromExpression(() => this.IsAskEnabled))
			{
				this.IsAskEnabled = ((TesterChartViewManager)this.chartViewManager).IsAskEnabled;
				// The IsAskEnabled setter does not raise a change itself, so the notification is
				// raised here.
				this.OnPropertyChanged("IsAskEnabled");
			}
			else if (e.PropertyName == ViewModelExtension.GetNameFromExpression(() => this.IsTradeSystemActive))
			{
				// This handler is attached only when the manager is a TesterChartViewManager. The
				// cast assumes that such a manager also implements ITradeSystemManager.
				this.IsTradeSystemActive = (this.chartViewManager as ITradeSystemManager).IsActive;
			}
			else if (e.PropertyName == ViewModelExtension.GetNameFromExpression(() => this.IsPaused))
			{
				this.IsPaused = ((TesterChartViewManager)this.chartViewManager).IsPaused;
			}
		}

		/// <summary>
		/// Gets a value indicating whether current Tester view is set on mode Ask or Bid.
		/// </summary>
		public bool IsAskEnabled
		{
			get
			{
				return this.isAskEnabled;
			}

			set
			{
				this.isAskEnabled = value;
			}
		}

		private void OnChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.UpdateSymbol();
		}

		private void AddInstrument(InstrumentVm instrument)
		{
			// Entries are keyed by the instrument Id held in CommandParameter. A duplicate Id is
			// skipped, so the constructor loop and a Reset rebuild can run over the same source
			// without listing anything twice.
			var anyInstrument = this.Instruments.Any(stream => (Guid)stream.CommandParameter == instrument.Id);
			if (anyInstrument)
			{
				return;
			}

			var contextStream = new ContextMenuItemViewModel
			{
				Content = instrument.Symbol,
				ToolTip = instrument.Description,
				Command = this.SelectInstrumentCommand,
				CommandParameter = instrument.Id
			};
			this.Instruments.Add(contextStream);
		}

		private void RemoveInstrument(InstrumentVm instrument)
		{
			// SingleOrDefault throws if two entries share an Id. AddInstrument's duplicate check
			// keeps that from happening. When no entry matches, null is passed to Remove, which
			// leaves the collection unchanged.
			var contextStream = this.Instruments.SingleOrDefault(stream => (Guid)stream.CommandParameter == instrument.Id);
			this.Instruments.Remove(contextStream);
		}

		private void OnInstrumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (var instrument in e.NewItems.OfType<InstrumentVm>())
					{
						this.AddInstrument(instrument);
					}

					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (var instrument in e.OldItems.OfType<InstrumentVm>())
					{
						this.RemoveInstrument(instrument);
					}

					break;
				// Replace and Move are both handled by removing the old items and adding the new
				// ones. For Move, the entry ends up at the end of the list rather than at its new
				// index.
				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Move:
					foreach (var instrument in e.OldItems.OfType<InstrumentVm>())
					{
						this.RemoveInstrument(instrument);
					}

					foreach (var instrument in e.NewItems.OfType<InstrumentVm>())
					{
						this.AddInstrument(instrument);
					}

					break;
				// A Reset carries no item lists, so the picker is rebuilt from the source
				// collection's current contents.
				case NotifyCollectionChangedAction.Reset:
					this.Instruments.Clear();
					foreach (var instrument in this.instrumentsViewModel.Instruments)
					{
						this.AddInstrument(instrument);
					}

					break;
			}
		}

		private void OnInstrumetSelectionChanged(InstrumentSelectorChangedMessage message)
		{
		    this.UpdateSymbol();
		}

	    private void UpdateSymbol()
	    {
	        SelectedInstrumentName = chartViewModel.Name;
            // The instrument counts as available only while its Id is still in the instruments
            // list. Its name is kept even if the instrument has disappeared.
            IsSelectedInstrumentAvailable = instrumentsViewModel.Instruments.Any(this.InstrumentSelector);
        }

		/// <summary>
		/// Subscribes to events.
		/// </summary>
		protected override void SubscribeToEvents()
		{
			this.DomainEventManager.Subscribe<InstrumentSelectorChangedMessage>(this.OnInstrumetSelectionChanged);
		}

		/// <summary>
		/// Unsubscribes from events.
		/// </summary>
		protected override void UnsubscribeFromEvents()
		{
			this.DomainEventManager.Unsubscribe<InstrumentSelectorChangedMessage>(this.OnInstrumetSelectionChanged);
			// The collection and manager handlers are attached in the constructor, not in
			// SubscribeToEvents, but they are detached here together with the domain event.
			((System.Collections.Specialized.INotifyCollectionChanged)this.instrumentsViewModel.Instruments).CollectionChanged -= this.OnInstrumentsChanged;
			if (this.chartViewManager is TesterChartViewManager)
			{
				((TesterChartViewManager)this.chartViewManager).PropertyChanged -= this.OnChartViewManagerPropertyChanged;
			}
		}

		private void ChangeInstrument(Guid id)
		{
			// Point the chart at the chosen instrument first, so the scroll below jumps to the end
			// of the new instrument's data and not the old one's.
			this.ChartViewModel.SetInstrument(id);
			if (this.ChartViewManager != null)
			{
                if (ChartViewManager.ActiveChartView != null)
                {
                    this.ChartViewManager.ActiveChartView.ScrollToEnd();
                }
			}

			// Close the replace-chart popup once a choice is made. The setter raises a change only
			// when the value differs, so this costs nothing if it is already closed.
			this.IsReplaceChartPopupOpen = false;
		}

        /// <summary>
		/// Called when view model is about to dispose resources.
		/// </summary>
		protected override void OnDispose()
		{
			// Handlers are detached before the list is cleared, so no late collection event can
			// refill it during disposal.
			this.UnsubscribeFromEvents();
			this.Instruments.Clear();
			base.OnDispose();
		}

		private bool InstrumentSelector(InstrumentVm instrument)
		{
			return instrument.Id == this.chartViewModel.InstrumentId;
		}
	}
}
