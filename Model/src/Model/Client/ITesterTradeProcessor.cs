namespace Model.Client
{
    /// <summary>
    /// The trade processor of the strategy tester; a chart it drives takes the testing title.
    /// </summary>
    public interface ITesterTradeProcessor : IClientTradeProcessor
    {
    }
}
