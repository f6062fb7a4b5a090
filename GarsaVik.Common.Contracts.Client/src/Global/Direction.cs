/*
 * Two-valued choice between limit and stop, with Limit as 0 and Stop as 1.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public enum Direction
    {
        Limit,
        Stop
    }
}
