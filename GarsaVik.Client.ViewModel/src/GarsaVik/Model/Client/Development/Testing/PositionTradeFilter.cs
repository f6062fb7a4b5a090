namespace GarsaVik.Model.Client.Development.Testing
{
    /// <summary>
    /// Which positions a test or optimization run may open: both directions, buys only or sells
    /// only. Flags: the order ticket allows a direction when its bit is set, so All holds both.
    /// </summary>
    [System.Flags]
    public enum PositionTradeFilter
    {
        Buy = 1,
        Sell = 2,
        All = Buy | Sell
    }
}
