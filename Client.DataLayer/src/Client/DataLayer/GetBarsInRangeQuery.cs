/*
 * Builds a select for one instrument's bars in an inclusive time range.
 */
using System;

namespace Client.DataLayer
{
	internal sealed class GetBarsInRangeQuery
	{
		public SqlQuery FreeComponent(DateTime from, DateTime to, Guid instrumentId)
		{
			// Sorted newest first with LIMIT 1, so at most one row is returned.
			return new SqlQuery("SELECT * FROM Bars WHERE InstrumentId = @InstrumentId AND Time >= @From AND Time <= @To ORDER BY Time Desc LIMIT 1;", new
			{
				From = from,
				To = to,
				InstrumentId = instrumentId
			});
		}
	}
}
