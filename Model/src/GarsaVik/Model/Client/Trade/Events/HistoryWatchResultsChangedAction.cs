namespace GarsaVik.Model.Client.Trade.Events
{
    /// <summary>
    /// What changed in the trade history that the history and report views show.
    /// </summary>
    public enum HistoryWatchResultsChangedAction
    {
        Add,
        HistoryOrderAdded,
        HistoryOrderReady,
        NewPositionAfterModify,
        DataChangedAfterCheck,
        DataChangedAfterClear,
        DataChangedAfterClearAll
    }
}
