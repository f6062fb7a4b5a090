namespace GarsaVik.Model.Client.Development.Compilation.Source
{
    /// <summary>
    /// Kind of user program, which decides the folder its source is kept in. A strategy is a trade
    /// system: both are kept in the trade systems' folder.
    /// </summary>
    public enum ProgramType
    {
        Indicator,
        TradeSystem,
        Strategy = TradeSystem,
        Library,
        Tester,
        Trade = TradeSystem,
        ExpertAdvisor = TradeSystem,
        Script,
        Custom,
        Application,
        Futures,
        InstallUninstall
    }
}
