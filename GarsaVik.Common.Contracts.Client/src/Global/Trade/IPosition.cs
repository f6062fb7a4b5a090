/*
 * Position entity with read-only price, lots, margin, overnight amount and instrument; only the
 * nullable MagicNumber is settable.
 */
using System;

namespace GarsaVik.Common.Contracts.Client.Global.Trade
{
    public interface IPosition : IDbEntity
    {
        int? MagicNumber { get;set;}
        decimal Price { get; }
        decimal Lots { get; }
        decimal Margin { get; }
        decimal OverNight { get; }
        Guid InstrumentID { get;}
    }
}
