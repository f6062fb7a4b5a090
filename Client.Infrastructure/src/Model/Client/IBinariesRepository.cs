using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// A store of tester setups, kept on disk.
    /// </summary>
    public interface IBinariesRepository : MethodOptionsFunctionType<ProgramBinary>, PageResolverFunctionType<ProgramBinary>
    {
        bool IsInitialized { get; }

        string[] GetFolderPaths();

        ProgramBinary[] GetByType(ProgramType type);

        void Update(TradeSystemInfo info);

        void Update(IndicatorInfo info);

        ProgramBinary FindBy(TradeSystemInfo item);

        ProgramBinary FindBy(IndicatorInfo item);
    }
}
