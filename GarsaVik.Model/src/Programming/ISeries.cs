using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Временной ряд значений, доступных по индексу бара.
    /// </summary>
    public interface ISeries<T>
    {
        T this[int index] { get; set; }

        IndexRange Range { get; }
    }
}
