namespace GarsaVik.Model.Client.Signals
{
    /// <summary>
    /// Price condition that fires a signal; it goes to the server as its number.
    /// </summary>
    public enum SignalCondition
    {
        PriceGreaterThen,
        PriceGreaterThenOrEqual,
        PriceLessThen,
        PriceLessThenOrEqual,

        // The condition a new signal starts with.
        Asking = PriceGreaterThen
    }
}
