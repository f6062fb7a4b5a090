/*
 * Chart point that pairs a numeric Argument with its HistogramBinData payload.
 */
namespace Model
{
    public interface IChartPoint
    {
        double Argument { get; }

        HistogramBinData Data { get; }
    }
}
