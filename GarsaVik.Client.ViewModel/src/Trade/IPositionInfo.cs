namespace GarsaVik.Client.ViewModel.Trade
{
    /// <summary>
    /// A view of a position.
    /// </summary>
    public interface IPositionInfo
    {
    }
}
