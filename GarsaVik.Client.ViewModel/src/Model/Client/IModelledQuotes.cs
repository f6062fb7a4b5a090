namespace Model.Client
{
    /// <summary>
    /// A quotes source of the tester that models the price history once and hands it on.
    /// </summary>
    public interface IModelledQuotes
    {
        Tick[] GetModelledTicks();

        /// <summary>
        /// The IPamm stop-loss history the modelled quotes follow.
        /// </summary>
        System.Collections.Generic.List<System.Tuple<System.Guid, System.DateTime, System.DateTime?, int>> IPammStopLossHistory { get; }
    }
}
