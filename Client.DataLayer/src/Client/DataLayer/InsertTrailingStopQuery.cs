/*
 * Builds a positional insert of one trailing stop: position, account, pips and ticks.
 */
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class InsertTrailingStopQuery
	{
		public SqlQuery FreeComponent(TrailingStopDTO trailingStop)
		{
			// No column list, so the value order has to match the TrailingStops columns.
			return new SqlQuery("INSERT TrailingStops VALUES (@PositionId, @AccountId, @Pips, @Ticks)", new
			{
				trailingStop.PositionId,
				trailingStop.AccountId,
				trailingStop.Pips,
				trailingStop.Ticks
			});
		}
	}
}
