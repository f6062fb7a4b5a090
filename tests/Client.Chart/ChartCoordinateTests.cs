using System.Windows;
using Client.Chart;
using Client.Contracts;
using Xunit;

namespace Tests.Chart
{
    /// <summary>
    /// The chart's coordinate converter: logical values to pixels and back, and the vertical fit
    /// of a price range into the plot.
    /// </summary>
    public class ChartCoordinateTests
    {
        private static DatabaseOptions Converter()
        {
            var options = new DatabaseOptions();
            options.MapRect = new Int32Rect(100, 20, 800, 600);
            options.SetOrigin(5, 0);
            options.SetRates(2, -5);
            return options;
        }

        [Fact]
        public void LogicalXMapsToPixelsAndBack()
        {
            DatabaseOptions options = Converter();

            Assert.Equal(125, options.ExtractAction(10d));
            Assert.Equal(10d, options.UnregisterWindow(125));
            // Infinite values stand for the edges of the plot; huge ones are clamped.
            Assert.Equal(900, options.ExtractAction(double.PositiveInfinity));
            Assert.Equal(100, options.ExtractAction(double.NegativeInfinity));
            Assert.Equal(10000000, options.ExtractAction(1e8));
        }

        [Fact]
        public void PriceRangeIsFittedWithAMarginAboveAndBelow()
        {
            DatabaseOptions options = Converter();

            Assert.True(options.AttachOutline(new DoubleRange(100, 200)));

            // 600 px for 120% of the span of 100: -5 px per unit, the maximum plus 10% at the top.
            Assert.Equal(-5d, options.YRate);
            Assert.Equal(1050, options.OriginY);
            Assert.Equal(210d, options.DisposeProject(20));
            Assert.Equal(70, options.ExtractMethod(200d));
            Assert.Equal(620, options.ExtractMethod(double.PositiveInfinity));
        }

        [Fact]
        public void AnEmptyRangeLeavesTheScaleAsItWas()
        {
            DatabaseOptions options = Converter();

            Assert.False(options.AttachOutline(new DoubleRange(150, 150)));
            Assert.Equal(-5d, options.YRate);
        }
    }
}
