using GarsaVik.Model.Client.MarketData;
using Xunit;

namespace Tests.GarsaVikModel
{
    public class DataSeriesTests
    {
        [Fact]
        public void RangeOverlappingTheHeldValuesOnEitherSideExportsEveryHeldValueAtItsIndex()
        {
            var series = new DataSeries<double>();
            series.SetRange(new IndexRange(10, 12), new[] { 1.0, 2.0, 3.0 });

            Assert.Equal(new[] { 2.0, 3.0, double.NaN }, series.ExportRange(new IndexRange(11, 13)).Values);
            Assert.Equal(new[] { double.NaN, 1.0, 2.0 }, series.ExportRange(new IndexRange(9, 11)).Values);
        }

        [Fact]
        public void ValueAtIndexZeroIsKept()
        {
            var series = new DataSeries<double>();
            series[0] = 1.0;
            series[1] = 2.0;

            Assert.Equal(1.0, series[0]);
            Assert.Equal(2, series.Range.Length);
        }
    }
}
