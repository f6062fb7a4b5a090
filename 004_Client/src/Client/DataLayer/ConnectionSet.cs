using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	/// <summary>
	/// Binds all four trailing-stop fields.
	/// </summary>
	internal sealed class ConnectionSet
	{
		public PathStack FreeComponent(TrailingStopDTO trailingStop)
		{
			return new PathStack("SELECT * FROM TrailingStops ORDER BY Time Desc", new
			{
				trailingStop.Pips,
				trailingStop.Ticks,
				trailingStop.PositionId,
				trailingStop.AccountId
			});
		}
	}
}
