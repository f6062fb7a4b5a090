/*
 * Extends a double series with properties, a change event and clearing, each marked
 * Intellisense(false).
 */
using GarsaVik.Model;
using GarsaVik.Model.Metadata;
using System;

namespace GarsaVik.Model.Programming.Indicators
{
    public interface IIndicatorSeries : ISeries<Double>
    {
        [Intellisense(false)]
        SeriesProperties Properties { get; }

        [Intellisense(false)]
        event EventHandler Changed;

        [Intellisense(false)]
        void Clear();
    }
}
