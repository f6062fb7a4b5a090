/*
 * Builds Bars inserts. The first column takes DEFAULT, and the seven other values are positional.
 */
using System;
using System.Collections.Generic;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class InsertBarsQuery
	{
		public SqlQuery FreeComponent(BarDTO bar, Guid instrumentId)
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

		/// <summary>
		/// Passes the sequence of DTOs itself as the parameter object, not one anonymous object.
		/// BarCacheRepository.InsertBars returns the affected-row count of this statement.
		/// </summary>
		public SqlQuery FreeDatabase(IEnumerable<BarDTO> bars)
		{
			return new SqlQuery("INSERT INTO Bars VALUES (DEFAULT, @InstrumentId, @Time, @Open, @Close, @High, @Low, @TickCount)", bars);
		}
	}
}
