using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	/// <summary>
	/// Binds instrument, timestamp and time range from the change record.
	/// </summary>
	internal sealed class CommandLoader
	{
		public PathStack FreeComponent(BarChangedDTO barChanged)
		{
			return new PathStack("DELETE Bars WHERE InstrumentId = @InstrumentId AND Time >= @From AND Time <= @To", new
			{
				barChanged.InstrumentId,
				barChanged.Timestamp,
				barChanged.From,
				barChanged.To
			});
		}
	}
}
