using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// A store of tester setups, kept on disk.
    /// </summary>
    public interface IBinariesRepository : MethodOptionsFunctionType<WindowSetFunctionType>, PageResolverFunctionType<WindowSetFunctionType>
    {
        bool IsInitialized { get; }

        string[] GetFolderPaths();

        WindowSetFunctionType[] GetByType(ProgramType type);

        void Update(TradeSystemInfo info);

        void Update(IndicatorInfo info);

        WindowSetFunctionType FindBy(TradeSystemInfo item);

        WindowSetFunctionType FindBy(IndicatorInfo item);
    }
}
