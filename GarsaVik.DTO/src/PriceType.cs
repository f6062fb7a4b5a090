/*
 * Quote side a price refers to; Bid is 0, Ask 1.
 */
namespace GarsaVik.DTO
{
    public enum PriceType
    {
        Bid,

        Ask
    }
}
