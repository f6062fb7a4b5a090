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
        public void RangeCoveringAMiddleRangeReplacesItsValues()
        {
            var series = new DataSeries<double>();
            series.SetRange(new IndexRange(0, 1), new[] { 1.0, 2.0 });
            series.SetRange(new IndexRange(10, 11), new[] { 3.0, 4.0 });
            series.SetRange(new IndexRange(20, 21), new[] { 5.0, 6.0 });
            // 8..13 covers 10..11 and touches neither 0..1 nor 20..21.
            series.SetRange(new IndexRange(8, 13), new[] { 7.0, 8.0, 9.0, 10.0, 11.0, 12.0 });

            var nan = double.NaN;
            Assert.Equal(new[] { 1.0, 2.0, nan, nan, nan, nan, nan, nan, 7.0, 8.0, 9.0, 10.0, 11.0, 12.0, nan, nan, nan, nan, nan, nan, 5.0, 6.0 },
                series.ExportRange(new IndexRange(0, 21)).Values);
        }

        [Fact]
        public void RangeJoiningBothNeighboursReplacesTheOneValueItOverlaps()
        {
            var series = new DataSeries<double>();
            series.SetRange(new IndexRange(0, 1), new[] { 1.0, 2.0 });
            series.SetRange(new IndexRange(3, 4), new[] { 3.0, 4.0 });
            series.SetRange(new IndexRange(10, 10), new[] { 5.0 });
            // 2..3 touches 0..1 and overlaps only index 3 of 3..4.
            series.SetRange(new IndexRange(2, 3), new[] { 7.0, 8.0 });

            var nan = double.NaN;
            Assert.Equal(new[] { 1.0, 2.0, 7.0, 8.0, 4.0, nan, nan, nan, nan, nan, 5.0 },
                series.ExportRange(new IndexRange(0, 10)).Values);
        }

        [Fact]
        public void ReadAfterAWriteJoinedTwoRangesFindsALaterValue()
        {
            var series = new DataSeries<double>();
            series.SetRange(new IndexRange(0, 1), new[] { 1.0, 2.0 });
            series.SetRange(new IndexRange(5, 6), new[] { 3.0, 4.0 });
            series.SetRange(new IndexRange(10, 11), new[] { 5.0, 6.0 });
            Assert.Equal(5.0, series[10]);
            // Joins 0..1 and 5..6, so 10..11 moves down to the second range.
            series.SetRange(new IndexRange(2, 4), new[] { 7.0, 8.0, 9.0 });

            Assert.Equal(6.0, series[11]);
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
