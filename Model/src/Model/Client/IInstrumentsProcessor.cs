using System;

namespace Model.Client
{
    /// <summary>
    /// The instruments processor: the instruments of the terminal, by id.
    /// </summary>
    public interface IInstrumentsProcessor
    {
        IReadOnlyKeyedList<Instrument> TestPartition { get; }

        /// <summary>
        /// The instruments under the name the readable callers use.
        /// </summary>
        IReadOnlyKeyedList<Instrument> Instruments { get; }

        /// <summary>
        /// The time of the last tick of any instrument.
        /// </summary>
        DateTime LastTickTime { get; }

        /// <summary>
        /// The tick history of an instrument.
        /// </summary>
        IInstrumentHistory GetInstrumentHistory(Guid instrumentId);
    }
}
