/*
 * Builds instrument-table statements. FreeComponent sets the IsFollowed flag of the instrument
 * with the given Id, and FreeDatabase inserts a whole instrument row.
 */
using System;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class DiskStack
	{
		/// <summary>
		/// Changes only IsFollowed; an Id with no matching row updates nothing.
		/// </summary>
		public SqlQuery FreeComponent(Guid id, bool isFollowed)
		{
			return new SqlQuery("UPDATE Instruments SET IsFollowed = @IsFollowed WHERE Id = @Id", new
			{
				Id = id,
				IsFollowed = isFollowed
			});
		}

		/// <summary>
		/// Uses INSERT without INTO, unlike InsertInstrumentQuery; both bind the same eight fields.
		/// </summary>
		public SqlQuery FreeDatabase(InstrumentDTO instrument)
		{
			// Values are positional, so their order has to match the column order of Instruments.
			return new SqlQuery("INSERT Instruments VALUES (@Id, @Name, @PriceScale, @Description, @LotSize, @IdFirstCurrency, @IdSecondCurrency, @Number)", new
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
