/*
 * Converts between stored instrument records and the client instrument model in both directions.
 * Reading builds a ClientInstrument with the caller's event manager and fixed defaults for the
 * trailing constructor arguments. Writing flattens an Instrument into an InstrumentDTO by copying
 * its fields and its two currency ids.
 */
using Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;

namespace Client.DataLayer
{
    /// <summary>
    /// Служит для мапинга между портабельными моделями работы с БД и клиентскими моделями вкладки workspace/processing/BackOffice.
    /// </summary>
    internal static class InstrumentMapper
    {
        public static ClientInstrument FreeComponent(this InstrumentDTO dto, IEventManager context)
        {
            // The currency codes come from splitting Name after three characters, so "EURUSD"
            // gives "EUR" and "USD". A Name shorter than three characters makes Substring throw,
            // and a null Name throws as well.
            return new ClientInstrument(dto.Id, dto.Name,
                new Currency(dto.IdFirstCurrency, dto.Name.Substring(0, 3), true),
                new Currency(dto.IdSecondCurrency, dto.Name.Substring(3), true),
                dto.PriceScale,
                dto.LotSize,
                dto.Description,
                dto.Number,
                context,
                null,
                null,
                0d,
                null,
                true,
                true);
        }

        public static InstrumentDTO FreeDatabase(this Instrument instrument)
        {
            // State is always written as true, whatever the instrument holds.
            return new InstrumentDTO
            {
                Description = instrument.Description,
                Id = instrument.Id,
                IdFirstCurrency = instrument.BaseCurrency.Id,
                IdSecondCurrency = instrument.CounterCurrency.Id,
                Name = instrument.Name,
                PriceScale = instrument.PriceScale,
                LotSize = instrument.LotSize,
                Number = instrument.Number,
                State = true,
            };
        }
    }
}
