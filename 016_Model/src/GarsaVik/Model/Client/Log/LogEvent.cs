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
        ChartClosed, ChartInstrumentChanged, IndicatorAdded, IndicatorAddFailed
    }
}
