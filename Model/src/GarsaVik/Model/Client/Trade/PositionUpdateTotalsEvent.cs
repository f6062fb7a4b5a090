namespace GarsaVik.Model.Client.Trade
{
    /// <summary>
    /// The totals of a position (its pips and result) changed, published on the position's
    /// channel.
    /// </summary>
    public sealed class PositionUpdateTotalsEvent : global::Model.DomainEvent
    {
    }
}
