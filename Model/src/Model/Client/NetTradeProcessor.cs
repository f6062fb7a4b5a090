namespace Model.Client
{
    /// <summary>
    /// The trade processor of a netting account (one net position per instrument). Its requests take
    /// the strategy id and tag that the plain processor does without.
    /// </summary>
    public interface NetTradeProcessor : IClientTradeProcessor
    {
    }
}
