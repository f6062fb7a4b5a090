namespace GarsaVik.Model.Client.Development.Testing
{
    /// <summary>
    /// Which positions a test or optimization run may open: both directions, buys only or sells
    /// only.
    /// </summary>
    public enum PositionTradeFilter
    {
        All,
        Buy,
        Sell
    }
}
