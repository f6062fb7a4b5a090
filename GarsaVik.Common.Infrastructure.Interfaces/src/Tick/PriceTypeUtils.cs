/*
 * Maps a decimal's sign to a side: 2.5m gives Ask, while 0m or -1m give Bid.
 */
namespace GarsaVik.Common.Infrastructure.Interfaces.Tick
{
	public static class PriceTypeUtils
	{
		public static PriceType ToPriceType(this decimal value)
		{
			return value > 0 ? PriceType.Ask : PriceType.Bid;
		}
	}
}
