namespace GarsaVik.Model.Client.Log
{
    /// <summary>
    /// What the terminal writes to the system log; the log gives each its group and text.
    /// </summary>
    public enum LogEvent
    {
        UserAction,
        CompileSourceCode,
        PtCreateSourceSelected,
        PtOverwritingQueried,
        PtSourceFileCreated,
        ProgramsIndicatorAdded,
        ProgramsTradeSystemAdded,
        ShowingIndicator,
        TradePermitted,
        AllPositionsWereClosed,
        CannotSendSecurity,
        ReportSaved,
        ReportsChart,
        TestSettings,
        StartTesting,
        StartTestingIndicator,
        IndicatorTestingLaunch,
        FlowTesting,
        FinishTesting,
        EvolutionSearchSettings,
        IndicatorSendLaunch,
        IndicatorSendLaunchAbort,
        IndicatorSendLaunchSuccess,
        TradeSystemSendLaunch,
        TradeSystemSendLaunchAbort,
        TradeSystemSendLaunchSuccess,
        ReplaceIndicatorInTest,
        ReplaceIndicatorInTestSucceeded,
        ReplaceTradersystemInTest,
        ReplaceTradersystemInTestSucceeded,
        ChartClosed, ChartInstrumentChanged, IndicatorAdded, IndicatorAddFailed,
        V_300_T_OpenNewTerminal, V_301_C_NewCopyCreated, V_302_T_CopyClosed, V_303_T_OpenNewTerminalsMultiple,
        V_304_C_ErrorOccurred, V_305_C_NotificationOccurred, V_334_C_NoAccountAvailable,
        UserLogged_MarketAnalysis_SignalCreated, UserLogged_MarketAnalysis_SignalEdited, UserLogged_MarketAnalysis_SignalCompleted,
        UserLogged_MarketAnalysis_SignalRemoved, UserLogged_MarketAnalysis_SignalDeleteErrored
    }
}
