/*
 * Base view model for a trading account's position list. It exposes the active positions, the
 * selected one and three formatted totals: the summary line, the balance line and profit.
 * UpdateTotalString rebuilds these whenever an IOptionsContext event arrives or a subclass calls
 * it. Subclasses fill ActivePositions and use RemoveActivePosition and ClearActivePositions, and
 * they supply the window service that DefaultPositionCommand uses. Each row view model in the
 * collection is disposed when it is removed, when the collection is cleared or when this view
 * model is disposed.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Client.Common;
using Common.UI;
using Client.Contracts;
using System;
using GarsaVik.Client.ViewModel.ChartLayout;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Market.Charts;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Market;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Model.Client.Market.Charts;
using GarsaVik.Client.ViewModel.ChartLayout.Legend;
using GarsaVik.Model.Analytic.Rating;
using GarsaVik.Model.Client.Settings.Charts;
using GarsaVik.Client.LayoutControls.Controls.Application;
using GarsaVik.Client.LayoutControls.Controls.Menu;
using GarsaVik.Client.ViewModel.Testing;

namespace GarsaVik.Client.ViewModel.Trade
{
	public abstract class TradeViewModelBase : ViewModelBase<AccountBase>
	{
		private readonly IFactoryTradeVm _factoryTradeVm;

		private readonly ObservableCollection<ActivePositionViewModel> _activePositions =
			new ObservableCollection<ActivePositionViewModel>();
		
		
		protected TradeViewModelBase(AccountBase model, IEventManager domainEventManager, IFactoryTradeVm factoryTradeVm) : base(model, domainEventManager)
		{
			_factoryTradeVm = factoryTradeVm;

			_activePositions = new ObservableCollection<ActivePositionViewModel>();

			// Executing with a row selects it when nothing is selected yet or when its Id differs
			// from the current selection; a null parameter keeps the existing selection. The
			// selected row then opens a position window by Id if it is active, or a pending-order
			// window for its model otherwise.
			DefaultPositionCommand = new TypedCommand<ActivePositionViewModel>(
				delegate(ActivePositionViewModel activePosVm)
                {                 
                    if (SelectedPosition == null || (activePosVm != null && (ICollateralized)activePosVm.Model != null && ((ICollateralized)activePosVm.Model).Id != ((ICollateralized)SelectedPosition.Model).Id))
						SelectedPosition = activePosVm;

				    if (SelectedPosition == null) return;
				
                    if (SelectedPosition.IsActive)
                    {
                        WindowOrderManagement.OpenPositionWindow(((ICollateralized)(SelectedPosition.Model)).Id);
                    }
                    else if(!SelectedPosition.IsActive)
                    {
                        WindowOrderManagement.OpenPendingOrderWindow(SelectedPosition.Model);
                    }

                },(_) => SelectedPosition != null && WindowOrderManagement.CanExecuteTradeCommand);

            
            DomainEventManager.ShowPane<IOptionsContext>(OnTradeAccountModified);
		}

		private bool _isIpamm;
		public bool IsIpamm
		{
			get { return _isIpamm; }
			set
			{
				if (_isIpamm == value) return;
				_isIpamm = value;
				OnPropertyChanged("IsIpamm");
			}
		}

        public ObservableCollection<ActivePositionViewModel> ActivePositions { get { return _activePositions; } }

        private string _totalString;
        /// <summary>
        /// Unlike the boolean properties, the three string setters raise PropertyChanged even when
        /// the value has not changed.
        /// </summary>
        public string TotalString
        {
            get { return _totalString; }
            set { _totalString = value;
                OnPropertyChanged("TotalString");
            }
        }

		private string _totalBalanceString;
		public string TotalBalanceString
		{
			get { return _totalBalanceString; }
			set
			{
				_totalBalanceString = value;
				OnPropertyChanged("TotalBalanceString");
			}
		}

		private string _profit;
		public string Profit {
			get { return _profit; }
			set {
				_profit = value;
				OnPropertyChanged("Profit");
			}
		}

		/// <summary>
		/// Whole numbers for Universal accounts and two decimals otherwise. Under an en-US culture
		/// a balance of 1234.567 shows as "1,235" or "1,234.57".
		/// </summary>
		public string ValuesFormat 
		{
			get { return IsIpamm ? "n0" : "n2";
			}

        }

		public int FreezeLevel
		{
		    get
		    {
                // With no account model the freeze level reads as 0.
                if ((ICollateralized)Model == null) return 0;
		        return Model.TradeAccountType.FreezeLevel;
		    }
		}

		private bool _isMarginCall;
		public bool IsMarginCall
		{
			get { return _isMarginCall; }
			set
			{
				if (_isMarginCall == value) return;
				_isMarginCall = value;
                OnPropertyChanged("IsMarginCall");
			}
        }

        private ActivePositionViewModel _selectedPosition;
        public ActivePositionViewModel SelectedPosition
        {
            get { return _selectedPosition; }
            set { 
                if (_selectedPosition == value) return;
                _selectedPosition = value;
                OnPropertyChanged("SelectedPosition");
            }
        }

		protected IFactoryTradeVm FactoryTradeVm { get { return _factoryTradeVm; } }

		public IEventManager EventManager { get { return DomainEventManager; } }

        public ICommand DefaultPositionCommand { get; private set; }
        
        protected abstract global::Client.Contracts.IWindowOrderManagement WindowOrderManagement { get; set; }
        
        #region Protected methodss

        /// <summary>
        /// Recomputes all three strings from the current model; with no model they become empty.
        /// Profit is Equity minus Balance, so equity 1050 and balance 1000 give "50.00", or "50"
        /// for a Universal account.
        /// </summary>
        protected void UpdateTotalString()
		{
			TotalString = GetTotalString();

		    if ((ICollateralized)Model == null)
		    {
		        TotalBalanceString = "";
		    }
		    else 
		    {
                TotalBalanceString = String.Format(GetBalanceCaption(IsIpamm) + ": {0}", Model.Balance.ToString(ValuesFormat));
		    }

			Profit = (ICollateralized)Model == null ? string.Empty : (Model.Equity - Model.Balance).ToString(ValuesFormat);
		}

		protected void ClearActivePositions()
		{
			// Each row is disposed before the collection is cleared.
			foreach (var activePositionViewModel in ActivePositions)
			{
				activePositionViewModel.Dispose();
			}

			ActivePositions.Clear();
		}

		protected void RemoveActivePosition(IPosition position)
		{
			// Matches by Id rather than by reference, so a different IPosition instance for the
			// same position still removes the row. An Id that is not in the list does nothing.
			var pos = ActivePositions.FirstOrDefault(i=>((ICollateralized)i.Model).Id == ((ICollateralized)position).Id);
			if (pos != null)
			{
				ActivePositions.Remove(pos);
				pos.Dispose();
			}
		}

        #endregion

        #region Private methods
        private void OnTradeAccountModified(IOptionsContext e)
		{
			UpdateTotalString();
		}

		private static string GetBalanceCaption(bool isIpamm)
		{
			return isIpamm ? Resources.DatePeriod_Intervals_IPamm4Weeks : Resources.PositionWatchViewModel_BalancePW;
		}

        private string GetTotalString()
        {
            if ((ICollateralized)Model == null) return "";

			// Parts are joined with five spaces. Universal accounts show only the balance. Other
			// accounts add equity and margin, and add free margin and margin level only when
			// margin is nonzero. Format ignores arguments for the parts that were left out, so
			// with margin 0 the result is "<balance>: 1,000.00     <equity>: 1,000.00
			// <margin>: 0.00", using the captions from resources.
			var template = new List<string>{GetBalanceCaption(IsIpamm) + ": {0}"};
			if (Model.Category == AccountCategory.Universal) return string.Format(string.Join("     ", template), Model.Balance.ToString(ValuesFormat));

			template.Add(Resources.PositionWatchViewModel_EquityPW + ": {1}");
			var trade = (ITradeAccountCommon)Model;
			template.Add(Resources.PositionWatchViewModel_MarginPW + ": {2}");
			if (trade.Margin != 0)
			{
				template.Add(Resources.PositionWatchViewModel_FreeMarginPW + ": {3}");
				// MarginLevel is formatted with "n" and followed by a literal percent sign, so 250
				// shows as "250.00%" instead of being multiplied by 100 as the "p" format would
				// do.
				template.Add(Resources.PositionWatchViewModel_LevelPW + ": {4:n}%");
			}

			return string.Format(string.Join("     ", template), trade.Balance.ToString(ValuesFormat), trade.Equity.ToString(ValuesFormat), trade.Margin.ToString(ValuesFormat), trade.FreeMargin.ToString(ValuesFormat), trade.MarginLevel);
        }
		#endregion
		#region Overrides of DisposableObject
		protected override void OnDispose()
		{
			DomainEventManager.ResolveAddin<IOptionsContext>(OnTradeAccountModified);

			UnsubscribeFromEvents();

			// The selection is cleared before the rows are disposed, so SelectedPosition no longer
			// refers to a row that is about to be disposed.
			SelectedPosition = null;

			foreach (ActivePositionViewModel viewModel in _activePositions)
			{
				viewModel.Dispose();
			}
			_activePositions.Clear();

			base.OnDispose();
		}
		#endregion

	}
}
