using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	/// <summary>
	/// Values bind by position, without a column list.
	/// </summary>
	internal sealed class WindowSerializer
	{
		public PathStack FreeComponent(TrailingStopDTO trailingStop)
		{
			return new PathStack("INSERT TrailingStops VALUES (@PositionId, @AccountId, @Pips, @Ticks)", new
			{
				trailingStop.PositionId,
				trailingStop.AccountId,
				trailingStop.Pips,
				trailingStop.Ticks
			});
		}
	}
}
