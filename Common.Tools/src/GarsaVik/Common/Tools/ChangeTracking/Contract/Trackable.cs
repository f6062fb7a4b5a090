/*
 * Flag enum whose four powers of two combine, e.g. Account | Positions = 3.
 */
namespace GarsaVik.Common.Tools.ChangeTracking.Contract
{
    using System;

    [Flags]
    public enum Trackable
    {
        Account = 1,
        Positions = 2,
        Instruments = 4,
        TradeConditions = 8
    }
}
