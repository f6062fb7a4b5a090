/*
 * Picks the side of a quote: Bid is 0 and Ask is 1.
 */
namespace GarsaVik.DTO
{
	public enum PriceType
	{
		Bid,
		Ask
	}
}
