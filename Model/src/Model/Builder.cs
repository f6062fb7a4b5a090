/*
 * Defines MultiStageLeverage, whose four properties have private setters and are assigned only in
 * its constructor, and an IsPendingOrder extension on OrderType.
 */
using GarsaVik.Model.Trade;

namespace Model
{
	public sealed class MultiStageLeverage : IValueObject
	{
		public MultiStageLeverage(bool isWeekDay, int leverage, decimal balance, System.Guid tradeAccountTypeId)
		{
			this.IsWeekDay = isWeekDay;
			this.LeverageBoundary = leverage;
			this.BalanceBoundary = balance;
			this.TradeAccountTypeId = tradeAccountTypeId;
		}
		
		public decimal BalanceBoundary
		{
			get;
			private set;
		}
		public int LeverageBoundary
		{
			get;
			private set;
		}
		public bool IsWeekDay
		{
			get;
			private set;
		}
		public System.Guid TradeAccountTypeId
		{
			get;
			private set;
		}
	}
	
	public static class OrderTypeHelper
	{
		/// <summary>
		/// True only for OrderType.Pending; Market and any other value give false.
		/// </summary>
		public static bool IsPendingOrder(this OrderType orderType)
		{
			return orderType == OrderType.Pending;
		}
	}
}
