/*
 * Tick price kinds; Ultimate is an alias sharing Last's value.
 */
namespace GarsaVik.Common.Infrastructure.Interfaces.Tick
{
	public enum PriceType { Bid, Ask, Last, Ultimate = Last }
}
