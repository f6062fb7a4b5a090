/*
 * Builds an update of Pips and Ticks for the trailing stop with a given position and account.
 */
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class UpdateTrailingStopQuery
	{
		public SqlQuery FreeComponent(TrailingStopDTO trailingStop)
		{
			// Both PositionId and AccountId must match; otherwise no row changes.
			return new SqlQuery("UPDATE TrailingStops SET Pips = @Pips, Ticks = @Ticks WHERE PositionId = @PositionId AND AccountId = @AccountId", new
			{
				trailingStop.Pips,
				trailingStop.Ticks,
				trailingStop.PositionId,
				trailingStop.AccountId
			});
		}
	}
}
