/*
 * Supplies ask and bid prices by invoking the given delegates on every read, so no price is
 * stored.
 */
using System;
using GarsaVik.Model.MarketData;

namespace GarsaVik.Model.Client.MarketData
{
	[Serializable]
	public sealed class DelegatePriceValues : IPriceValues<double>
	{
		private readonly Func<double> _askFunc;
		private readonly Func<double> _bidFunc;

		public DelegatePriceValues(Func<double> askFunc, Func<double> bidFunc)
		{
			_askFunc = askFunc;
			_bidFunc = bidFunc;
		}

		public double Ask
		{
			get { return _askFunc.Invoke(); }
		}

		public double Bid
		{
			get { return _bidFunc.Invoke(); }
		}

		/// <summary>
		/// Any price type other than Ask yields the bid value.
		/// </summary>
		public double this[PriceType priceType]
		{
			get { return priceType == PriceType.Ask ? Ask : Bid; }
		}
	}
}
