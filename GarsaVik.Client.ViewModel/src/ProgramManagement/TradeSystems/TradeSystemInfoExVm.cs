namespace GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Media;
	using GarsaVik.Client.ViewModel.Market;
	using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
	using GarsaVik.Model.Client.Development.Compilation.Source;
	using GarsaVik.Model.Client.MarketData;

	/// <summary>
	/// View model for <see cref="TradeSystemInfo"/>
	/// </summary>
	public sealed class TradeSystemInfoExVm : ViewModelBase<TradeSystemInfoVm>, IProgramInfoExVm
	{
		/// <summary>
		/// Kept so the constructor's collection subscription can be removed again in OnDispose.
		/// </summary>
		private readonly IInstrumentsVm _instrumentsVm;
		private Guid _instrumentId;
		private Period _period;

		/// <summary>
		/// Initializes a new instance of the <see cref="TradeSystemInfoExVm" /> class.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="instrumentsVm">The instruments vm.</param>
		public TradeSystemInfoExVm(TradeSystemInfoVm model, IInstrumentsVm instrumentsVm)
			: base(model)
		{
			_instrumentsVm = instrumentsVm;
			// Every new instance starts on the one-minute period until the view changes it.
			Period = Period.M1;

			// With instruments already loaded the first one becomes the default; otherwise the
			// choice waits for a Reset that brings in a non-empty list.
			if (_instrumentsVm.Instruments.Any())
			{
				InstrumentId = _instrumentsVm.Instruments[0].Id;
			}
			else
			{
				((INotifyCollectionChanged)_instrumentsVm.Instruments).CollectionChanged += OnCollectionChanged;
			}

			// Relays every model property change under the same name, so the pass-through getters
			// below refresh in bindings without their own notifications.
			Model.PropertyChanged += ModelOnPropertyChanged;
		}

		/// <summary>
		/// Gets or sets the instrument id.
		/// </summary>
		public Guid InstrumentId
		{
			get
			{
				return _instrumentId;
			}

			set
			{
				_instrumentId = value;
				OnPropertyChanged("InstrumentId");
			}
		}

		/// <summary>
		/// Gets or sets the period.
		/// </summary>
		public Period Period
		{
			get
			{
				return _period;
			}

			set
			{
				_period = value;
				OnPropertyChanged("Period");
			}
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		public Guid Id
		{
			get
			{
				return Model.Id;
			}
		}

		/// <summary>
		/// Gets the type of the program.
		/// </summary>
		public ProgramType ProgramType
		{
			get
			{
				return Model.ProgramType;
			}
		}

		/// <summary>
		/// Gets the header.
		/// </summary>
		public string Header
		{
			get
			{
				return Model.Header;
			}
		}

		/// <summary>
		/// Gets the version.
		/// </summary>
		public string Version
		{
			get
			{
				return Model.Version;
			}
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string Description
		{
			get
			{
				return Model.Description;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is standard.
		/// </summary>
		public bool IsStandard
		{
			get
			{
				return Model.IsStandard;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is built in.
		/// </summary>
		public bool IsBuiltIn
		{
			get
			{
				return Model.IsBuiltIn;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is info.
		/// </summary>
		public bool IsInfo
		{
			get
			{
				return Model.IsInfo;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is parameters changed.
		/// </summary>
		public bool IsParametersChanged
		{
			get
			{
				return Model.IsParametersChanged;
			}
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public ImageSource Icon
		{
			get
			{
				return Model.Icon;
			}
		}

		/// <summary>
		/// Gets the parameters.
		/// </summary>
		public ParameterVmCollection Parameters
		{
			get
			{
				return Model.Parameters;
			}
		}

		/// <summary>
		/// Gets the parameters groups.
		/// </summary>
		public ParametersVmGroups ParametersGroups
		{
			get
			{
				return Model.ParametersGroups;
			}
		}

		/// <summary>
		/// Gets the parameter sets.
		/// </summary>
		public ParameterSetVmCollection ParameterSets
		{
			get
			{
				return Model.ParameterSets;
			}
		}

		/// <summary>
		/// Gets or sets the selected parameter set.
		/// </summary>
		public ParameterSetVm SelectedParameterSet
		{
			get
			{
				return Model.SelectedParameterSet;
			}

			set
			{
				// No notification is raised here; the model's PropertyChanged, relayed by
				// ModelOnPropertyChanged, carries the change to bindings.
				Model.SelectedParameterSet = value;
			}
		}

		/// <summary>
		/// Gets or sets the applied parameter set.
		/// </summary>
		public ParameterSetVm AppliedParameterSet
		{
			get
			{
				return Model.AppliedParameterSet;
			}

			set
			{
				Model.AppliedParameterSet = value;
			}
		}

		/// <summary>
		/// Applies the parameter set.
		/// </summary>
		/// <param name="set">The set.</param>
		public void ApplyParameterSet(ParameterSetVm set)
		{
			Model.ApplyParameterSet(set);
		}

		/// <summary>
		/// Resets the unsaved parameters changes.
		/// </summary>
		public void ResetUnsavedParametersChanges()
		{
			Model.ResetUnsavedParametersChanges();
		}

		/// <summary>
		/// Creates the new set.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="description">The description.</param>
		/// <returns></returns>
		public ParameterSetVm CreateNewSet(string name, string description)
		{
			return Model.CreateNewSet(name, description);
		}

		/// <summary>
		/// Adds the parameter set.
		/// </summary>
		/// <param name="setVm">The set vm.</param>
		public void AddParameterSet(ParameterSetVm setVm)
		{
			Model.AddParameterSet(setVm);
		}

		/// <summary>
		/// Removes the parameter set.
		/// </summary>
		/// <param name="setVm">The set vm.</param>
		public void RemoveParameterSet(ParameterSetVm setVm)
		{
			Model.RemoveParameterSet(setVm);
		}

		/// <summary>
		/// Sets the parameters groups.
		/// </summary>
		/// <param name="parametersVmGroups">The parameters vm groups.</param>
		public void SetParametersGroups(ParametersVmGroups parametersVmGroups)
		{
			Model.SetParametersGroups(parametersVmGroups);
		}
		
		/// <summary>
		/// Only Reset is handled, so instruments arriving through Add events do not set a default
		/// here.
		/// </summary>
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				// A Reset that leaves the list empty keeps the handler attached so a later Reset
				// can still pick the first instrument.
				if (_instrumentsVm.Instruments.Any())
				{
					((INotifyCollectionChanged)_instrumentsVm.Instruments).CollectionChanged -= OnCollectionChanged;
					// Unsubscribing first means the default instrument is taken once and later
					// reloads do not overwrite the user's choice.
					InstrumentId = _instrumentsVm.Instruments[0].Id;
				}
			}
		}

		private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}

		protected override void OnDispose()
		{
			// Both handlers are removed because the model and the instruments list can outlive
			// this wrapper and would keep it reachable.
			Model.PropertyChanged -= ModelOnPropertyChanged;
			((INotifyCollectionChanged)_instrumentsVm.Instruments).CollectionChanged -= OnCollectionChanged;

			base.OnDispose();
		}
	}
}
