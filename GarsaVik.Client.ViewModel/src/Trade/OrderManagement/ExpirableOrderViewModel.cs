/*
 * Adds expiry-date and pending-price validation on top of the base order view model. Setting
 * ExpiresAtDate trims the seconds, checks the date against server time and arms a one-shot timer
 * that runs VerifyDate again when the date passes. Setting CurrentPrice validates that value as
 * the pending price, then checks stop loss and take profit. The shared _timer is always released
 * through TimeStop before a new one is made, and also when the order type changes, completion
 * changes, the expiry checkbox toggles or the object is disposed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using GarsaVik.Model.Trade;
using GarsaVik.Client.Contracts.HistoryTrading;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using Model.Client;
using Client.Contracts;
using Model;
using NLog;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
	/// <summary>
	///     Base view model for Pending orders and Take Profit/Stop Loss orders
	/// </summary>
	public abstract class ExpirableOrderViewModel : BaseOrderViewModel
	{
		private DateTime _expiresAtDate;
		private bool _isExpiresAtHasValue;
		private bool _isCheckBoxChanged;
		private string _expiresAtDateToolTip;

		protected bool IsValidExpiresAtDate { get; set; }

		protected bool IsValidPendingPrice { get; set; }

		/// <summary>
		///     Construct object and initialize some data
		/// </summary>
		/// <param name="instrumntVm"></param>
		/// <param name="userManager"></param>
		/// <param name="instruments"></param>
		/// <param name="clientTradeProcessor"></param>
		/// <param name="chartManager"></param>
		/// <param name="userInterface"> </param>
		/// <param name="logger"></param>
		/// <param name="settings"> </param>
		protected ExpirableOrderViewModel(InstrumentVm instrumntVm, IUserManager userManager,
			ReadOnlyObservableCollection<InstrumentVm> instruments, ClientTradeProcessor clientTradeProcessor,
			IChartManager chartManager, IUserInterface userInterface, Logger logger, ISettings settings)
			: base(instrumntVm, userManager, instruments, clientTradeProcessor, chartManager, userInterface, logger, settings)
		{
			// Starts at the current server time, so when expiry is switched on, SetExpiresAtDate
			// sees a past date and moves it one minute ahead.
			_expiresAtDate = userManager.GetServerTime();
		}

		#region Public properties

		/// <summary>
		///     Current price
		/// </summary>
		public override double CurrentPrice
		{
			get { return _currentPrice; }
			set
			{
				// An unchanged value returns early, so validation and notifications are not
				// re-run.
				if (Math.Abs(_currentPrice - value) < Double.Epsilon)
				{
					return;
				}

				_currentPrice = value;
				OnPropertyChanged("CurrentPrice");
				// The new value is validated as the pending price against the market price.
				VerifyPendingPrice(_currentPrice);
			}
		}

		/// <summary>
		///     Expires at date
		/// </summary>
		public DateTime ExpiresAtDate
		{
			get { return _expiresAtDate; }
			set
			{
				// Only the whole seconds are removed; sub-second parts stay. For example,
				// 14:30:45.500 becomes 14:30:00.500.
				_expiresAtDate = value.AddSeconds((value.Second)*-1);
				OnPropertyChanged("ExpiresAtDate");
				if (IsExpiresAtHasValue)
				{
					VerifyDate();
					if (IsOrderCommandEnabled)
					{
						var difMs = (_expiresAtDate - UserManager.GetServerTime()).TotalMilliseconds;
						// System.Timers.Timer accepts an interval of at most Int32.MaxValue
						// milliseconds (about 24.8 days), so a date farther away gets no timer.
						if (difMs <= Int32.MaxValue)
						{
							VerifyTimeStart();
						}
					}
				}
			}
		}

		/// <summary>
		///     The visibility of the border around the date showing the error
		/// </summary>
		public Visibility ExpiresAtDateErrorBorder
		{
			get { return IsValidExpiresAtDate ? Visibility.Hidden : Visibility.Visible; }
		}

		/// <summary>
		///     ToolTip for the date
		/// </summary>
		public string ExpiresAtDateToolTip
		{
			get { return _expiresAtDateToolTip; }
			set
			{
				_expiresAtDateToolTip = value;
				OnPropertyChanged("ExpiresAtDateToolTip");
			}
		}

		/// <summary>
		///     Type of orders
		/// </summary>
		public virtual DirectionClient SelectedTypePeding
		{
			get
			{
				// The getter also copies Position.ExecutionRule into ExecutionRule as a side
				// effect. It throws when there is no position or the order is a market order.
				if (Position == null || Position.ExecutionRule.IsMarket()) throw new InvalidOperationException();
				ExecutionRule = Position.ExecutionRule;
				if (Position.ExecutionRule.IsStop())
				{
					return Position.ExecutionRule.IsBuy() ? DirectionClient.BuyStop : DirectionClient.SellStop;
				}
				return Position.ExecutionRule.IsBuy() ? DirectionClient.BuyLimit : DirectionClient.SellLimit;
			}
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		///     The visibility of the border around the price showing the error
		/// </summary>
		public Visibility PendingPriceErrorBorder
		{
			get { return IsValidPendingPrice ? Visibility.Hidden : Visibility.Visible; }
		}

		/// <summary>
		///     ToolTip for the Price (Price field)
		/// </summary>
		public string PendingPriceToolTip
		{
			get { return _pendingPriceToolTip; }
			private set
			{
				if (PendingPriceToolTip == value)
				{
					return;
				}

				_pendingPriceToolTip = value;
				OnPropertyChanged("PendingPriceToolTip");
			}
		}

		/// <summary>
		///     Collection of order types
		/// </summary>
		public ReadOnlyObservableCollection<DirectionClient> TypesPeding
		{
			get
			{
				// A new collection holding every DirectionClient value is built on each read.
				return new ReadOnlyObservableCollection<DirectionClient>(
					new ObservableCollection<DirectionClient>(
						(Enum.GetValues(typeof (DirectionClient)).Cast<DirectionClient>())));
			}
		}

		/// <summary>
		///     Is completed (Market and Instant are always completed)
		/// </summary>
		public override bool IsCompleted
		{
			set
			{
				if (IsCompleted == value)
				{
					return;
				}

				base.IsCompleted = value;
				OnPropertyChanged("IsPendingAndNotCompletedVisibility");
				// Changing the completion state discards any pending expiry timer.
				TimeStop();
			}
		}

		/// <summary>
		///     Determines whether Lot is enabled.
		/// </summary>
		public override bool IsEnabledLot { get; set; }

		/// <summary>
		///     Determines whether any (or both) of the Stop Loss and Take Profit buttons are enabled
		/// </summary>
		public override bool IsEnabledStopLossAndTakeProfit
		{
			get
			{
				return _isEnabledStopLossAndTakeProfit;
			}
			set
			{
				_isEnabledStopLossAndTakeProfit = value;
				OnPropertyChanged("IsEnabledStopLossAndTakeProfit");
				OnPropertyChanged("IsStopsInPipsEnabled");
			}
		}
		/// <summary>
		///     Determines if the selected date is set
		/// </summary>
		public bool IsExpiresAtHasValue
		{
			get { return _isExpiresAtHasValue; }
			set
			{
				_isExpiresAtHasValue = value;
				OnPropertyChanged("IsExpiresAtHasValue");
				OnPropertyChanged("IsProDatePickerEnabled");
				// The old timer is stopped first, because SetExpiresAtDate may go through the
				// ExpiresAtDate setter and arm a new one.
				TimeStop();
				SetExpiresAtDate();
			}
		}

		/// <summary>
		///     Determines whether the "At date" check box is changed
		/// </summary>
		public bool IsCheckBoxChanged
		{
			get { return _isCheckBoxChanged; }
			set
			{
				_isCheckBoxChanged = value;
				OnPropertyChanged("IsOrderCommandEnabled");
			}
		}

		/// <summary>
		///     Determines visibility of the pending orders' fields
		/// </summary>
		public Visibility IsPendingVisibility
		{
			get { return IsMarket ? Visibility.Hidden : Visibility.Visible; }
		}

		/// <summary>
		///     Determines visibility of the pending fields
		/// </summary>
		public Visibility IsPendingAndNotCompletedVisibility
		{
			get { return IsMarket ? Visibility.Hidden : Visibility.Visible; }
		}

		/// <summary>
		///     Datepicker is enabled
		/// </summary>
		public bool IsProDatePickerEnabled
		{
			get { return IsExpiresAtHasValue && IsNeedToDisable; }
		}
		#endregion
		private double _currentPrice;
		private string _pendingPriceToolTip;
		private Timer _timer;
		private bool _isEnabledStopLossAndTakeProfit;
		protected double LastCurrentPtice;

		#region public methods

		/// <summary>
		/// When expiry is on, a stored date at or before server time becomes server time plus one
		/// minute. Otherwise the date is reassigned unchanged so the setter re-runs validation and
		/// the timer. When expiry is off, the date counts as valid.
		/// </summary>
		private void SetExpiresAtDate()
		{
			HideErrorBorders();
			if (_isExpiresAtHasValue)
			{
				if (_expiresAtDate <= UserManager.GetServerTime())
				{
					ExpiresAtDate = UserManager.GetServerTime().AddMinutes(1);
				}
				else
				{
					ExpiresAtDate = _expiresAtDate;
				}
			}
			else
			{
				IsValidExpiresAtDate = true;
				OnPropertyChanged("IsOrderCommandEnabled");
			}
		}

		/// <summary>
		/// No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread, and the
		/// notifications in VerifyDate come from that thread.
		/// </summary>
		private void TimerElapsed(object sender, ElapsedEventArgs e)
		{
			VerifyDate();
		}

		/// <summary>
		///     Verify that Expires At date is greater than Current server dateTime
		/// </summary>
		private void VerifyDate()
		{
			var result = true;
			ExpiresAtDateToolTip = null;
			var now = UserManager.GetServerTime();
			// An expired date stops the timer, marks the date invalid and sets the expiry tooltip.
			// In every case the error border and the command state are refreshed.
			if (_expiresAtDate <= now)
			{
				TimeStop();
				result = false;
				ExpiresAtDateToolTip = ResourcesOrderManagement.ExpirableOrderViewModel_TimeHasExpired;
			}
			IsValidExpiresAtDate = result;
			OnPropertyChanged("ExpiresAtDateErrorBorder");
			OnPropertyChanged("IsOrderCommandEnabled");
		}

		private void VerifyTimeStart()
		{
			TimeStop();
			var difMs = (_expiresAtDate - UserManager.GetServerTime()).TotalMilliseconds;
			// A date already in the past is marked invalid without raising any notification, and
			// no timer is created.
			if (difMs <= 0)
			{
				IsValidExpiresAtDate = false;
				return;
			}
			// AutoReset false makes the timer fire only once, exactly when the expiry time is
			// reached.
			_timer = new Timer {Enabled = true, Interval = difMs, AutoReset = false};
			_timer.Elapsed += TimerElapsed;
			_timer.Start();
		}

		private void TimeStop()
		{
			if (_timer == null) return;
			_timer.Elapsed -= TimerElapsed;
			_timer.Dispose();
			_timer = null;
		}

		/// <summary>
		///     Verifies the pending price against the current price and the pending price level,
		///     depending on the selected order type
		/// </summary>
		protected void VerifyPendingPrice(double pendingPrice)
		{
			// While disconnected, or while the instrument has no model, the pending price is
			// always invalid.
			if (!ClientTradeProcessor.IsConnected || Instrument.Model == null)
			{
				SetValidPendingPrice(false);
				return;
			}

			try
			{
				var result = true;
				string tooltip = null;
				if (Math.Abs(pendingPrice - 0) < Double.Epsilon)
				{
					result = false;
					tooltip = ResourcesOrderManagement.ExpirableOrderViewModel_PendingPriceCannotBeZero;
				}

				// Zero and negative prices are separate checks; either one skips the later checks.
				if (pendingPrice < 0)
				{
					result = false;
					tooltip = ResourcesOrderManagement.BaseOperationOrderViewModel_NegativeValueErrorMessage;
				}

				if (result)
				{
					string newTooltip;
					// CompareWithMaxPrice replaces both the result and the tooltip, so a valid
					// price clears the tooltip.
					result = CompareWithMaxPrice(pendingPrice, out newTooltip);
					tooltip = newTooltip;
				}

				if (result)
				{
					// The side passed is 1 for buy rules and -1 for sell rules.
					var currPrice = GetCurrentPrice(ExecutionRule.IsBuy() ? 1 : -1);
					// SellStop and BuyLimit must sit below the level computed with -1. BuyStop and
					// SellLimit must sit above the level computed with +1. Equal prices fail both
					// checks.
					if (SelectedTypePeding == DirectionClient.SellStop || SelectedTypePeding == DirectionClient.BuyLimit)
					{
						if (pendingPrice >= GetPriceWidthPendingPriceLevel(-1, currPrice))
						{
							result = false;
							tooltip = ResourcesOrderManagement.ExpirableOrderViewModel_PendingPriceGreaterCurrentPrice;
						}
					}
					else
					{
						if (pendingPrice <= GetPriceWidthPendingPriceLevel(1, currPrice))
						{
							result = false;
							tooltip = ResourcesOrderManagement.ExpirableOrderViewModel_PendingPriceLessCurrentPrice;
						}
					}
				}

				PendingPriceToolTip = tooltip;
				
				// Stop loss and take profit stay enabled only while the pending price is valid.
				// When it is not, the return below skips their checks.
				IsEnabledStopLossAndTakeProfit = result;

				SetValidPendingPrice(result);
				OnPropertyChanged("IsOrderCommandEnabled");

				HideErrorBorders();

				if (!IsEnabledStopLossAndTakeProfit) return;

				// Stop loss is checked when it is set, and always for iPAMM.
				if (Math.Abs(StopLoss - 0) > Double.Epsilon || IsIPamm)
				{
					VerifyStopLoss(StopLoss, ExecutionRule);
				}

				// The iPAMM stop loss is recomputed only when the price has moved since the last
				// recomputation, which LastCurrentPtice records.
				if (IsIPamm && Position != null
				    && Math.Abs(CurrentPrice - LastCurrentPtice) > double.Epsilon)
				{
					var stopLoss = GetMinIPammStopLossInPips(Instrument.Id);
						if (stopLoss != null)
						{
							// Example: PriceScale 5, price 1.23456 gives 123456 points. With a
							// minimum of 200 points, a buy gets 123256, so StopLoss is 1.23256; a
							// sell gets 123656, so StopLoss is 1.23656.
							var currentPrice = CurrentPrice * Math.Pow(10, Instrument.PriceScale);
							var newValueStops = currentPrice + stopLoss.Value;
							if (Position.ExecutionRule.IsBuy())
							{
								newValueStops = currentPrice - stopLoss.Value;
							}
							StopLoss = newValueStops / Math.Pow(10, Instrument.PriceScale);
							LastCurrentPtice = CurrentPrice;
						}
					}
				
				if (Math.Abs(TakeProfit - 0) > Double.Epsilon)
				{
					VerifyTakeProfit(TakeProfit, ExecutionRule);
				}
			}
			catch (Exception)
			{
				// Any exception during validation leaves the pending price marked invalid.
				SetValidPendingPrice(false);
			}
		}

		private void SetValidPendingPrice(bool valuePP)
		{
			IsValidPendingPrice = valuePP;
			OnPropertyChanged("PendingPriceErrorBorder");
		}
		#endregion

		protected override void OnOrderTypeViewModelChanged()
		{
			base.OnOrderTypeViewModelChanged();
			OnPropertyChanged("IsPendingVisibility");
			OnPropertyChanged("IsPendingAndNotCompletedVisibility");
			TimeStop();
			// A new order type drops the old timer and re-applies the expiry date under the new
			// type.
			SetExpiresAtDate();
		}

		protected override void SetAllValid()
		{
			// Both local flags are reset before the base resets its own.
			IsValidExpiresAtDate = true;
			IsValidPendingPrice = true;

			base.SetAllValid();
		}

		protected override void HideErrorBorders()
		{
			// The base border hiding runs only when stop loss or take profit is invalid.
			if (!IsValidStopLoss || !IsValidTakeProfit)
			{
				base.HideErrorBorders();
			}
			if (!IsExpiresAtHasValue)
			{
				// With expiry off, the border notification is raised while the flag is true, so
				// the border reads as hidden. The stored flag is then put back, so the validation
				// state itself does not change.
				var isValidExpiresAtDate = IsValidExpiresAtDate;
				IsValidExpiresAtDate = true;
				OnPropertyChanged("ExpiresAtDateErrorBorder");
				IsValidExpiresAtDate = isValidExpiresAtDate;
			}
		}

		protected override void OnDispose()
		{
			// The timer is released before base disposal, so it cannot fire on a disposed object.
			TimeStop();
			base.OnDispose();
		}
	}
}
