namespace GarsaVik.Model.Client.Trade
{
    public enum PositionState
    {
        PartiallyFilled,
        Closed,
        Pending,
        Opened
    }
}
