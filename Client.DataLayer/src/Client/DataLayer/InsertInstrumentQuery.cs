/*
 * Builds a positional insert of one instrument row with eight bound fields, which must follow the
 * column order of Instruments.
 */
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class InsertInstrumentQuery
	{
		public SqlQuery FreeComponent(InstrumentDTO instrument)
		{
			// Same values as DiskStack.FreeDatabase, but written with INSERT INTO.
			return new SqlQuery("INSERT INTO Instruments VALUES (@Id, @Name, @PriceScale, @Description, @LotSize, @IdFirstCurrency, @IdSecondCurrency, @Number)", new
			{
				instrument.Id,
				instrument.Name,
				instrument.PriceScale,
				instrument.Description,
				instrument.LotSize,
				instrument.IdFirstCurrency,
				instrument.IdSecondCurrency,
				instrument.Number
			});
		}
	}
}
