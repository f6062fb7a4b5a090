using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.MarketData;
using Model;
using Model.Client;
using Proxy.Api.Bars.DTO;
using Proxy.Api.Common;
using Proxy.Api.Ouotes.DTO;

namespace Client.Infrastructure
{
	/// <summary>
	/// Extension methods that convert the quotes and the bar changes from the servers into client models.
	/// </summary>
	internal static class QuoteDtoExtensions
	{
		/// <summary>
		/// A quote carries one side: the bid when it is not zero, otherwise the ask.
		/// </summary>
		public static IEnumerable<Tick> ToTicks(this IList<Quote> quotes)
		{
			return quotes.Select(quote => quote.Bid != 0
				? new Tick(quote.InstrumentId.ToGuid(), quote.Time, PriceType.Bid, (double)quote.Bid, 0)
				: new Tick(quote.InstrumentId.ToGuid(), quote.Time, PriceType.Ask, (double)quote.Ask, 0));
		}

		public static BarChange[] ToBarChanges(this List<BarChangedDto> changes)
		{
			return changes.Select(change => new BarChange(change.InstrumentId, change.Timestamp, change.DateMin, change.DateMax,
				BarDtoExtensions.ToModel(change.TimeFrame))).ToArray();
		}
	}
}
