using System;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.Indicators;

namespace Model.Client
{
    /// <summary>
    /// Tester setup of an indicator.
    /// </summary>
    public sealed class IndicatorBinary : ProgramBinary
    {
        public IndicatorBinary(IndicatorInfo info)
            : base(info.Id, ProgramType.Indicator, info.IsStandard)
        {
            IndicatorInfo = info;
        }

        public IndicatorInfo IndicatorInfo { get; set; }
    }
}
