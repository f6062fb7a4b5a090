/*
 * Trade view model for the tester. It hands position-update and account-change handlers to the
 * domain event manager's ShowPane and keeps ActivePositions and the totals text in step with those
 * events. The order-window service is not passed to the constructor; it is set afterwards through
 * SetOrderManagement. OnDispose passes both handlers to ResolveAddin.
 */
using System;
using System.Linq;
using Client.Contracts;
using System.Windows;
using Client.Common;
using Common.UI;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ChartLayout.Legend;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.ViewModel.ChartLayout;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model;
using GarsaVik.Model.Client.Settings.Charts;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using System.Windows.Threading;

namespace GarsaVik.Client.ViewModel.Testing
{
	public sealed class TesterTradeVm : TradeViewModelBase
	{
		public TesterTradeVm(AccountBase model, IEventManager domainEventManager, IFactoryTradeVm factory) : base(model, domainEventManager, factory)
		{
            // Universal accounts switch the base class to whole-number formatting and to the
            // alternate balance caption.
            IsIpamm = Model.Category == AccountCategory.Universal; 
		    UpdateTotalString();
			DomainEventManager.ShowPane<PositionUpdatedEvent>(OnPositionModifiedEvent);
			DomainEventManager.ShowPane<IOptionsContext>(OnTradeAccountModified);

		}

        protected override global::Client.Contracts.IWindowOrderManagement WindowOrderManagement { get; set; }
		
        #region event handling
        /// <summary>
        /// Must be called before the base DefaultPositionCommand opens a window, because that
        /// command dereferences WindowOrderManagement.
        /// </summary>
        public void SetOrderManagement(global::Client.Contracts.IWindowOrderManagement orderManagement)
        {
            WindowOrderManagement = orderManagement;
        }

        private void OnPositionModifiedEvent(PositionUpdatedEvent e)
		{
			switch (e.Type)
			{
				case ModificationType.Added:
				case ModificationType.AddedFromActive:
					ActivePositionViewModel pm =
						ActivePositions.FirstOrDefault(
							pos => ((ICollateralized)pos.Model).Id == ((ICollateralized)e.Position).Id);
					// Any existing row with the same Id is removed and disposed first, so a
					// repeated Added event replaces the row instead of duplicating it.
					if (pm != null) RemoveActivePosition(pm.Model);
					// UpdateTotalString is passed to the factory as a callback. A null result adds
					// nothing.
					var appVm = FactoryTradeVm.CreateActivePositionViewModel(e.Position.UnregisterPartition, e.Position, UpdateTotalString);

					if (appVm != null)
						ActivePositions.Add(appVm);
					break;
				case ModificationType.Closed:
				case ModificationType.DeletedFromActive:
					// Removal is queued on the UI dispatcher and runs later, whereas the add
					// branch changes the collection on the calling thread. Other modification
					// types are ignored.
					Application.Current.Dispatcher.BeginInvoke(
						(Action) (() => RemoveActivePosition(e.Position)));
					break;
			}
		}
        private void OnTradeAccountModified(IOptionsContext e)
		{
			UpdateTotalString();
		}

		#endregion
		#region Overrides of DisposableObject
		protected override void OnDispose()
		{
			DomainEventManager.ResolveAddin<PositionUpdatedEvent>(OnPositionModifiedEvent);
			DomainEventManager.ResolveAddin<IOptionsContext>(OnTradeAccountModified);
			base.OnDispose();
		}
		#endregion
	}
}
