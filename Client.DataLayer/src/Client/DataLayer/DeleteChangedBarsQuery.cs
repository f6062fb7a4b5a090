/*
 * Builds a delete of one instrument's bars whose Time lies between From and To.
 */
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class DeleteChangedBarsQuery
	{
		public SqlQuery FreeComponent(BarChangedDTO barChanged)
		{
			// Both bounds are inclusive: bars at exactly From or To are deleted.
			return new SqlQuery("DELETE Bars WHERE InstrumentId = @InstrumentId AND Time >= @From AND Time <= @To", new
			{
				barChanged.InstrumentId,
				barChanged.Timestamp,
				barChanged.From,
				barChanged.To
			});
		}
	}
}
