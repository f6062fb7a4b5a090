using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.MarketData
{
    /// <summary>
    /// The type parameter is covariant, so an IPriceValues of a derived type can be used where one
    /// of a base type is expected.
    /// </summary>
    [Intellisense(true)]
    public interface IPriceValues<out T>
    {
        /// <summary>
        /// Ask цена
        /// </summary>
        T Ask { get; }
        /// <summary>
        /// Bid цена
        /// </summary>
        T Bid { get; }
        /// <summary>
        /// Ask или Bid цена
        /// </summary>
        /// <param name="priceType">Тип цены</param>
        /// <returns><see cref="Ask"/> или Bid цена</returns>
        T this[PriceType priceType] { get; }
    }
}
