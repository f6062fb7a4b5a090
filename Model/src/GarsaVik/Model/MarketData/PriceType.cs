/*
 * Byte-sized price selector: Bid is 0, Ask is 1, Sum is 2, and Both is an alias of Sum.
 */
using GarsaVik.Model.DataAccess;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.MarketData
{
    [Intellisense(true)]
    public enum PriceType : byte
    {
        Bid,
        Ask,
        Sum,
        Both = Sum,
    }
}
