using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Common.UI;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client.Login.Enums;
using Model.Client;
using GarsaVik.Model.Trade;
using Model;
using Client.Contracts;
using MessageType = GarsaVik.Model.Client.Login.Enums.MessageType;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers
{
	public static class UITradeHelper
	{
		#region Public Properties

		public static TradeAccountType CurrentTradeAccountType { get; set; }

		#endregion

		#region Public methods

		/// <summary>
		///     Get lot list.
		/// </summary>
		public static ReadOnlyCollection<decimal> GetLotList(TradeAccountType clientTradeAccount)
		{
			// Throws if clientTradeAccount is null.
			return GetLotList(clientTradeAccount.MinLot, clientTradeAccount.MaxLot, clientTradeAccount.StepLotChange);
		}

		public static ReadOnlyCollection<decimal> GetLotList(decimal min, decimal max, decimal stepLotChange)
		{
			// With a step of zero the list holds only min and max, which are the same entry twice
			// when they are equal.
			if (stepLotChange == 0.0M)
			{
				return new ReadOnlyCollection<decimal>(new List<decimal> {min, max});
			}

			var intervals = LotIntervalHelper.GetIntervals(min, max).ToArray();
			var allClearLots = new List<decimal>();
			foreach (var interval in intervals)
			{
				var clearLot = LotIntervalHelper.GetIntervalStep(interval, stepLotChange);
				allClearLots.AddRange(LotIntervalHelper.GetLots(interval, clearLot));
			}
			// Max is added at the end and min at the front when missing, so both bounds are always
			// present.
			if (!allClearLots.Contains(max))
			{
				allClearLots.Add(max);
			}
			if (!allClearLots.Contains(min))
			{
				allClearLots.Insert(0, min);
			}
			return new ReadOnlyCollection<decimal>(new List<decimal>(allClearLots));
		}

		/// <summary>
		///     Check lot value.
		/// </summary>
		/// <returns>
		///     Returns <c>null</c> if lot value is valid.
		/// </returns>
		/// <param name="lot">Order lot</param>
		/// <param name="accountType">Account type</param>
		/// <param name="isIpamm">Whether the account is an iPAMM account</param>
		/// <param name="position">Order</param>
		public static string VerifyLotSize(decimal lot, TradeAccountType accountType, bool isIpamm, ClientOrder position = null)
		{
			if (accountType == null)
			{
				return ResourcesOrderManagement.BaseOperationOrderViewModel_LotIsNull;
			}
			// Checks run in order: zero, above the open position, above max, negative, below min.
			// The first failure wins.
			if (Math.Abs(lot) == 0)
			{
				if (!isIpamm)
				{
					return ResourcesOrderManagement.BaseOperationOrderViewModel_LotIsNull;					
				}
				// On iPAMM every failure returns the same tooltip, formatted with the minimum lot.
				return
					string.Format(
						CultureInfo.CurrentCulture.Parent,
						ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip,
						accountType.MinLot);
			}
			string lotFormat = "{0:" + (accountType.LotFormat) + "}";
			// An open position cannot be given more lots than it holds, rounded to LotScale.
			if (position != null && position.IsOpened() && lot > Math.Round(position.Lots, accountType.LotScale))
			{
				if (!isIpamm)
				{
					return ResourcesOrderManagement.BaseOperationOrderViewModel_MaxLotCount + " " + (position.Lots.ToString(accountType.LotFormat));
				}
				return
					string.Format(
						CultureInfo.CurrentCulture.Parent,
						ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip,
						accountType.MinLot);
			}
			if (lot > accountType.MaxLot)
			{
				if (!isIpamm)
				{
					return ResourcesOrderManagement.BaseOperationOrderViewModel_LotGreaterTradeConditionMaxLot + " " +
					         string.Format(lotFormat, accountType.MaxLot);
				}
				return
						string.Format(
							CultureInfo.CurrentCulture.Parent,
							ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip,
							accountType.MinLot);
			}
			if (lot < 0)
			{
				if (!isIpamm)
				{
					return ResourcesOrderManagement.BaseOperationOrderViewModel_NegativeValueErrorMessage;					
				}
				return
					string.Format(
						CultureInfo.CurrentCulture.Parent,
						ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip,
						accountType.MinLot);
			}
			if (lot < accountType.MinLot)
			{
				if (!isIpamm)
				{
					return ResourcesOrderManagement.BaseOperationOrderViewModel_LotLessTradeConditionStepLotChange + " " +
				   string.Format(lotFormat, accountType.MinLot);
				}
				return
						string.Format(
							CultureInfo.CurrentCulture.Parent,
							ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip,
							accountType.MinLot);
			}

			return null;
		}

		/// <summary>
		///     Get lot's mask string (like "#,##0.00") for specific TradeAccountType object.
		/// </summary>
		public static string GetLotMask(TradeAccountType clientTradeAccount)
		{
			var integerPartScale = clientTradeAccount.MaxLot.GetIntegerPartScale();
			return GetLotMask(clientTradeAccount.DisplayLotScale, integerPartScale);
		}

		/// <summary>
		///     Get lot's mask string (like "#,##0.00") for specific LotScale and IntegerPartScale.
		/// </summary>
		/// <param name="lotScale"></param>
		/// <param name="integerPartScale"> </param>
		/// <returns></returns>
		public static string GetLotMask(int lotScale, int integerPartScale)
		{
			var intergerPart = integerPartScale;
			// The integer part is the digit count less one as '#', then '0'. For example, 3 digits
			// and a scale of 2 give "##0.00"; a negative digit count gives "0".
			var formatString = new StringBuilder("0".PadLeft(Math.Max(intergerPart, 0), '#'));
			if (lotScale > 0)
			{
				formatString.Append(".".PadRight(lotScale + 1, '0'));
			}
			return formatString.ToString();
		}

		/// <summary>
		///     Get deviation list.
		/// </summary>
		public static ReadOnlyCollection<int> GetDeviationList()
		{
			// The values include -1 and 0 as well as positive deviations.
			return new ReadOnlyCollection<int>(new List<int> {-1, 0, 5, 10, 20, 50, 100, 200, 300, 500, 1000});
		}

		/// <summary>
		/// Check's trading account to show success message
		/// </summary>
		/// <param name="position">Order</param>
		/// <param name="instrument">Instrument info</param>
		/// <param name="lotFormat">Lot format</param>
		/// <param name="operation">Order operation</param>
		/// <returns>Return a string which sowing message for success order operation</returns>
		public static string GetResultMessageOfSuccessOrderOperation(ClientOrder position, Symbol instrument, string lotFormat, OrderOperation operation)
		{
			string returnResult;
			switch (operation)
			{
				case OrderOperation.Open:
						// The result uses the last deal; ExecutionLots and ExecutionPrice must
						// have values or .Value throws.
						var openDeal = position.GetLastDeal();
						returnResult =
							string.Format(
								ResourcesOrderManagement.BaseOperationView_BrokerInfo_ExecutedSuccessfully,
								//csharp {0} - Order id - clean
								position.Number,
								//csharp {1} - Order operation - Buy/Sell
								position.ExecutionRule,
								//csharp {2} - lots value
								openDeal.ExecutionLots.Value.ToString(lotFormat),
								instrument.Name,
								ResourcesOrderManagement.
									UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_At,
								openDeal.ExecutionPrice.Value.ToString(instrument.PriceFormat));
					break;
				case OrderOperation.PendingOpen:
						var pendingDeal = position.GetLastDeal();
						returnResult = String.Format("{0} {1} {2} {3} {4} {5} {6}",
							//csharp {0} - Order id - clean
							position.Number,
							//csharp {1} - Order operation - Buy Stop/Limit || Sell Stop/Limit
							position.ExecutionRule,
							//csharp {2} - lots value
							pendingDeal.AskedLots.ToString(lotFormat),
							instrument.Name,
							ResourcesOrderManagement.UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_To,
							pendingDeal.AskedPrice.ToString(instrument.PriceFormat),
							ResourcesOrderManagement.BaseOperationView_BrokerInfo_SetPendingOrder);
					break;
				case OrderOperation.Modify:
				case OrderOperation.PendingModify:
						var modifyDeal = position.GetLastDeal();
						returnResult = String.Format("{0} {1} {2} {3} {4}",
							//csharp {0} - Order id - clean
							position.Number,
							//csharp {1} - Order operation - Buy/Sell
							position.ExecutionRule,
							//csharp {2} - lots value
							modifyDeal.AskedLots.ToString(lotFormat),
							instrument.Name,
							ResourcesOrderManagement.BaseOperationView_BrokerInfo_Modify);
					break;
				case OrderOperation.Closed:
						// Takes the most recent deal by execution date; throws when the order has
						// no deals.
						var closeDeal = position.GetDeals().OrderByDescending(o=>o.DateExecuted).ElementAt(0);
						returnResult =
							String.Format("{0} {1} {2} {3} {4} {5} {6}",
							//csharp {0} - Order id - clean
							position.Number,
							//csharp {1} - Order operation - Buy/Sell
							position.ExecutionRule,
							//csharp {2} - lots value
							Math.Abs(closeDeal.ExecutionLots.Value).ToString(lotFormat),
							instrument.Name,
							ResourcesOrderManagement.BaseOperationView_BrokerInfo_Closed,
							ResourcesOrderManagement.
							  UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_At,
							closeDeal.ExecutionPrice.Value.ToString(instrument.PriceFormat));
					break;
				case OrderOperation.PendingClosed:
					// Only this message puts "#" before the order number.
					returnResult = String.Format("#{0} {1} {2} {3} {4}",
						//csharp {0} - Order id - clean
						position.Number,
						//csharp {1} - Order operation - Buy/Sell
						position.ExecutionRule,
						//csharp {2} - lots value
						position.Lots.ToString(lotFormat),
						instrument.Name,
						ResourcesOrderManagement.BaseOperationView_BrokerInfo_CancelPendingOrder);
					break;
				default:
					returnResult = string.Format("Lot = {0}", position.Lots.ToString(lotFormat));
					break;
			}
			return returnResult;
		}

		/// <summary>
		/// Check's trading account to show confirmation window
		/// </summary>
		/// <param name="operation">Order operation</param>
		/// <param name="instrument">Instrument info</param>
		/// <param name="rule">Execution rule</param>
		/// <param name="lots">Lot count</param>
		/// <param name="lotFormat">Lot format info</param>
		/// <param name="price">Price</param>
		/// <returns>Return a string which showing confirmation message</returns>
		public static string GetOrderConfirmationMessage(OrderOperation operation, Symbol instrument, ExecutionRule rule, decimal lots, string lotFormat, double price)
		{
			string result;
			switch (operation)
			{
				case OrderOperation.Open:
						string confirmationMessage = rule.IsBuy()
							? ResourcesOrderManagement.OrderOperations_Messages_Confirmation_Open_Buy
							: ResourcesOrderManagement.OrderOperations_Messages_Confirmation_Open_Sell;
						result = string.Format(confirmationMessage, instrument.Name, lots.ToString(lotFormat), price);
					break;
				default:
					// Only Open has a confirmation text; every other operation throws.
					throw new NotSupportedException(string.Format("Order confirmation message not specified for {0} operation type", operation));
			}
			return result;
		}

		public static ReadOnlyCollection<decimal> GetLotListForParameters()
		{
			if (CurrentTradeAccountType != null)
			{
				return GetLotList(CurrentTradeAccountType.MinLot, CurrentTradeAccountType.MaxLot, CurrentTradeAccountType.StepLotChange);
			}
			// With no account type the lot list is empty rather than null.
			return new ReadOnlyCollection<decimal>(new List<decimal>());
		}

		#endregion

		#region Private methods

		public static bool CanOpenOrder(IUserInterface userInterface, double currentPrice)
		{
			// No connection or a price of zero or below shows a message box, then returns false.
			if (userInterface.IsNotConnected)
			{
				MessageBoxFactory.CreateNoConnectMessage().SortSolution();
				return false;
			}
			if (currentPrice <= 0)
			{
				MessageBoxFactory.CreateMessage(ResourcesOrderManagement.
																	 BaseOperationOrderViewModel_CurrentPriceErrorMessage, MessageType.Error, false).SortSolution();
				return false;
			}
			return true;
		}

		#endregion
	}
}
