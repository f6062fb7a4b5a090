using System;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// Tester setup of a trade system.
    /// </summary>
    public sealed class TradeSystemBinary : ProgramBinary
    {
        public TradeSystemBinary(TradeSystemInfo info)
            : base(info.Id, ProgramType.TradeSystem, info.IsStandard)
        {
            TradeSystemInfo = info;
        }

        public TradeSystemInfo TradeSystemInfo { get; set; }
    }
}
