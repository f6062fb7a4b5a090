using System;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Торговый инструмент, на котором работает программа.
    /// </summary>
    public interface IInstrument
    {
        Guid Id { get; }

        /// <summary>
        /// Минимальный шаг цены.
        /// </summary>
        double Point { get; }
    }
}
