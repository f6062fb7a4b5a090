using System;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	/// <summary>
	/// Builds the same single-bar insert as InsertBarsQuery, with the arguments in reverse order.
	/// </summary>
	internal sealed class InsertBarQuery
	{
		public SqlQuery FreeComponent(Guid instrumentId, BarDTO bar)
		{
			return new SqlQuery("INSERT INTO Bars VALUES (DEFAULT, @InstrumentId, @Time, @Open, @Close, @High, @Low, @TickCount)", new
			{
				InstrumentId = instrumentId,
				bar.Time,
				bar.Open,
				bar.Close,
				bar.High,
				bar.Low,
				bar.TickCount
			});
		}
	}
}
