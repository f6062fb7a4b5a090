namespace GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration
{
    /// <summary>
    /// How the tester models the prices between the bars.
    /// </summary>
    public enum ModelingType
    {
        None,
        Balanced
    }
}
