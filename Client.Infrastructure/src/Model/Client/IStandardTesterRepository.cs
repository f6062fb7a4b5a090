using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// The standard tester store: besides updating a program's setup it adds a setup for a program.
    /// </summary>
    public interface IStandardTesterRepository
    {
        void Update(TradeSystemInfo info);

        void Update(IndicatorInfo info);

        void SplitReference(TradeSystemInfo info);

        void SplitReference(IndicatorInfo info);
    }
}
