/*
 * Builds a delete that removes every Bars row matching one instrument, aggregation period and
 * market side.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace Client.DataLayer
{
	internal sealed class DeleteBarSeriesQuery
	{
		public SqlQuery FreeComponent(Guid id, Guid instrumentId, PeriodType barAggregation, PriceType marketSide)
		{
			// Both enums are cast to int, so they bind as integer parameters.
			return new SqlQuery("DELETE FROM Bars WHERE InstrumentId = @InstrumentId AND BarAggregation = @BarAggregation AND MarketSide = @MarketSide", new
			{
				Id = id,
				InstrumentId = instrumentId,
				BarAggregation = (int) barAggregation,
				MarketSide = (int) marketSide
			});
		}
	}
}
