namespace Model
{
    /// <summary>
    /// One bin of a histogram, the same type as <see cref="IChartPoint"/>.
    /// </summary>
    public interface IHistogramBin : IChartPoint
    {
    }
}
