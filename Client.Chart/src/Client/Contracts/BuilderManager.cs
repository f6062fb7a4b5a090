namespace Client.Contracts
{
    /// <summary>
    /// A renderer that knows the point the chart keeps in view: the last price at the last bar.
    /// </summary>
    public interface BuilderManager
    {
        System.Windows.Point FocusPoint { get; }
    }
}
