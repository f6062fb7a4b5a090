/*
 * Renders a report template's balance chart area into a bitmap at a chosen DPI, leaving the
 * template detached from its chart and resized.
 */
namespace GarsaVik.Client.ViewModel.Reports.Tools
{
    #region

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using GarsaVik.Client.GFX.Charts;
    using global::Reports.Views;

    #endregion

    internal static class BalanceChartHelper
    {
        public static RenderTargetBitmap GetAsImage(HtmlTemplate charts, int width, int height, double dpi)
        {
            // The chart is given the template's resources and data context, then removed from its
            // container, so the container's own render does not include it and it is drawn
            // separately from ForceRender.
            BalanceChart balanceChartTmp = charts.BalanceChart;

            balanceChartTmp.Resources = charts.Resources;
            balanceChartTmp.DataContext = charts.DataContext;

            charts.BalanceChartContainer.Children.Remove(balanceChartTmp);

            // Prepare tester html

            charts.Main.Width = width;
            // The template is laid out at the requested width with unbounded height so its content
            // can size freely.
            charts.BalanceChartContainer.Height = height;

            charts.Measure(new Size(width, double.MaxValue));
            charts.Arrange(new Rect(new Size(width, double.MaxValue)));
            charts.UpdateLayout();

            // Converts DPI to a scale over the 96 DPI base; for example, 192 DPI gives 2, so a 400
            // by 300 area becomes an 800 by 600 pixel chart.
            var scale     = dpi / 96.0;
            var transform = new ScaleTransform(scale, scale);

            charts.BalanceChartContainer.Measure(new Size(width, height));
            charts.BalanceChartContainer.Arrange(new Rect(new Size(width, height)));
            charts.BalanceChartContainer.UpdateLayout();
            charts.BalanceChartContainer.LayoutTransform = transform;

            balanceChartTmp.Dpi    = new Size(dpi, dpi);
            balanceChartTmp.Width  = (int)(width * scale);
            balanceChartTmp.Height = (int)(height * scale);

            var balanceImage = new Image { Source = balanceChartTmp.ForceRender(new Size(balanceChartTmp.Width, balanceChartTmp.Height)) };

            balanceImage.Measure(new Size(width, height));
            balanceImage.Arrange(new Rect(new Size(width, height)));

            // The bitmap's DPI matches the scale, so its pixel size maps back to the requested
            // width and height in layout units.
            var image = new RenderTargetBitmap((int)balanceChartTmp.Width, (int)balanceChartTmp.Height, 96 * scale, 96 * scale, PixelFormats.Pbgra32);

            // The chart image is drawn first and the container over it on the same bitmap.
            image.Render(balanceImage);
            image.Render(charts.BalanceChartContainer);

            return image;
        }
    }
}
