/*
 * Keeps two observable view-model lists, one for indicator infos and one for trade-system infos,
 * in step with an IProgramsManager model. The constructor fills both lists from the model's
 * current infos and then subscribes to its update events. Create events add or replace an entry,
 * Delete events remove it, and other update types change nothing here. Each view model gets a
 * callback that sends its edited info back to the model as an Update. OnDispose unsubscribes from
 * both events.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.ProgramManagement.Validation;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.TradeSystems;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
	#region Exportable
	/// <summary>
	/// Схема взаимной доступности классов
	/// </summary>
	/// <remarks>
	/// Если в текущем типе используется импортировуемый тип, то текущий тип можно расширить 
	/// следующим атрибутом:
	/// [Export(typeof(предок который используется в импорте))]
	/// </remarks>
	#endregion
	[Export(typeof(ITradeSystemsVmManager))]
	[Export(typeof(IProgramsVmManager))]
	[Export(typeof(IIndicatorsVmManager))]
	public class ProgramsVmManager : ViewModelBase<IProgramsManager>, IProgramsVmManager,IIndicatorsVmManager,ITradeSystemsVmManager
	{
		/// <summary>
		/// The lists are filled before the event handlers are attached, and both handlers are
		/// detached again in OnDispose.
		/// </summary>
		public ProgramsVmManager(IProgramsManager manager, global::Model.IEventManager eventManager)
			: base(manager, eventManager)
		{
			foreach (var info in Model.IndicatorInfos)
				this.Add(info);

			foreach (var info in Model.TradeSystemInfos)
				this.Add(info);

			Model.IndicatorInfoUpdated += this.ModelOnIndicatorInfoUpdated;
			Model.TradeSystemInfoUpdated += this.ModelOnTradeSystemInfoUpdated;
		}

		readonly ObservableCollection<IndicatorInfoVm> _indicators = new ObservableCollection<IndicatorInfoVm>();
		public ObservableCollection<IndicatorInfoVm> Indicators
		{
			get { return _indicators; }
		}


		/// <summary>
		/// Returns null when no indicator has this Id. More than one match would throw, which is
		/// why Add replaces rather than duplicates.
		/// </summary>
		public IndicatorInfoVm GetIndicator(Guid id)
		{
			return Indicators.SingleOrDefault(i => i.Model.Id == id);
		}

		readonly ObservableCollection<TradeSystemInfoVm> _tradeSystems = new ObservableCollection<TradeSystemInfoVm>();

		public ObservableCollection<TradeSystemInfoVm> TradeSystems
		{
			get { return _tradeSystems; }
		}

		public TradeSystemInfoVm GetTradeSystem(Guid id)
		{
			return TradeSystems.SingleOrDefault(i => i.Model.Id == id);
		}

		ITradeSystemsManager ITradeSystemsVmManager.Model
		{
			get { return Model; }
		}

		IIndicatorsManager IIndicatorsVmManager.Model
		{
			get { return Model; }
		}


		/// <summary>
		/// Replaces an existing view model with the same Id at its old position, so bound lists
		/// keep their order; for example, [A,B,C] with a new info carrying B's Id becomes [A,B',C].
		/// Otherwise the view model is appended.
		/// </summary>
		private void Add(IndicatorInfo info)
		{
			var id = info.Id;
			var cachedVm = GetIndicator(id);
			// Edits made through the view model reach the model as an Update, which the event
			// handlers below do not act on.
			var vm = new IndicatorInfoVm(info, this.DomainEventManager, info1 => 
							Model.UpdateIndicatorInfo(info1, InfoUpdateType.Update));
			if (cachedVm != null)
			{
				var index = Indicators.IndexOf(cachedVm);
				Indicators.Remove(cachedVm);
				Indicators.Insert(index,vm);
			}
			else
				Indicators.Add(vm);
		}

		/// <summary>
		/// Follows the same replace-or-append rule as the indicator overload, but trade-system view
		/// models receive no event manager.
		/// </summary>
		private void Add(TradeSystemInfo info)
		{
			var id = info.Id;
			var cachedVm = GetTradeSystem(id);
			var vm = new TradeSystemInfoVm(info, info1 => Model.UpdateTradeSystemInfo(info1, InfoUpdateType.Update));
			if (cachedVm != null)
			{
				var index = TradeSystems.IndexOf(cachedVm);
				TradeSystems.Remove(cachedVm);
				TradeSystems.Insert(index,vm);
			}
			else
				TradeSystems.Add(vm);
		}

		/// <summary>
		/// Does nothing when no view model has the info's Id.
		/// </summary>
		private void Remove(IndicatorInfo info)
		{
			var id = info.Id;
			var cachedVm = GetIndicator(id);
			if (cachedVm != null)
				Indicators.Remove(cachedVm);
		}

		private void Remove(TradeSystemInfo info)
		{
			var id = info.Id;
			var cachedVm = GetTradeSystem(id);
			if (cachedVm != null)
				TradeSystems.Remove(cachedVm);
		}

		/// <summary>
		/// Update notifications fall through the switch, so existing view models stay as they are.
		/// </summary>
		void ModelOnTradeSystemInfoUpdated(object sender, TradeSystemInfoUpdatedEventArgs e)
		{
			switch (e.Type)
			{
				case InfoUpdateType.Create:
					Add(e.Info);
					break;
				case InfoUpdateType.Delete:
					Remove(e.Info);
					break;
			}
		}

		void ModelOnIndicatorInfoUpdated(object sender, IndicatorInfoUpdatedEventArgs e)
		{
			switch (e.Type)
			{
				case InfoUpdateType.Create:
					Add(e.Info);
					break;
				case InfoUpdateType.Delete:
					Remove(e.Info);
					break;
			}
		}


		/// <summary>
		/// Detaches from the model before the base cleanup, so its events no longer reach this
		/// manager.
		/// </summary>
		protected override void OnDispose()
		{
			Model.IndicatorInfoUpdated -= this.ModelOnIndicatorInfoUpdated;
			Model.TradeSystemInfoUpdated -= this.ModelOnTradeSystemInfoUpdated;

			base.OnDispose();
		}
	}
}
