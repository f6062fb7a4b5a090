/*
 * Builds the lookup for the Ids of every Bars row that matches instrument, aggregation and side.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace Client.DataLayer
{
	/// <summary>
	/// Enums are cast to int, like in DeleteBarSeriesQuery.
	/// </summary>
	internal sealed class GetBarSeriesIdsQuery
	{
		public SqlQuery FreeComponent(Guid instrumentId, PeriodType barAggregation, PriceType marketSide)
		{
			// This can return several ids; BarCacheRepository.GetBarSeriesId keeps the first id
			// and deletes the rows of the rest.
			return new SqlQuery("SELECT Id FROM Bars WHERE InstrumentId = @InstrumentId AND BarAggregation = @BarAggregation AND MarketSide = @MarketSide", new
			{
				InstrumentId = instrumentId,
				BarAggregation = (int) barAggregation,
				MarketSide = (int) marketSide
			});
		}
	}
}
