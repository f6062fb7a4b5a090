using System;

namespace GarsaVik.Model.Client.Trade
{
    /// <summary>
    /// Which positions a close-many request takes; the bits match the server's request flags.
    /// </summary>
    [Flags]
    public enum PositionCloseFilter
    {
        Pending = 0x0001,
        AllPositive = 0x0002,
        AllNegative = 0x0004,
        None = 0,
        Winning = AllPositive,
        Losing = AllNegative,
        AccountProfitable = AllPositive,
        AccountUnprofitable = AllNegative
    }
}
