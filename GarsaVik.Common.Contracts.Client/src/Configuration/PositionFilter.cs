/*
 * Three position selection modes, with implicit values 0, 1 and 2 in declaration order.
 */
namespace GarsaVik.Common.Contracts.Client.Configuration
{
    public enum PositionFilter
    {
        OnlyActive,
        ModifyWithoutClosed,
        ModifyWithClosed
    }
}
