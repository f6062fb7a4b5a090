using System;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Торговые инструменты по идентификатору.
    /// </summary>
    public interface IInstrumentCollection
    {
        IInstrument this[Guid instrumentId] { get; }
    }
}
