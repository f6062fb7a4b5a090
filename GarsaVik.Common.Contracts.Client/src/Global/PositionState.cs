/*
 * Position states are numbered from 1, so the default value 0 names no state.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public enum PositionState
    {
        Created = 1,
        Opened = 2,
        Closed = 3
    }
}
