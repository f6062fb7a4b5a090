namespace GarsaVik.Model.Client.Chart
{
    public enum Positioning
    {
        Time
    }

    /// <summary>
    /// How a tool is anchored to its instrument: by time, or by offsets from the plot.
    /// </summary>
    public interface IInstrumentPositioning
    {
        Positioning Positioning { get; }

        double AnglePositioning { get; }

        void CalculateOffsets(System.Windows.Rect bounds, System.Windows.Point anchor, double angle);
    }
}
