/*
 * Renders two chart areas of an HtmlTemplate view into bitmaps at a chosen DPI. Both methods
 * resize the template's Main width and the target container's height, lay the container out, apply
 * a ScaleTransform of dpi/96, and render it into a Pbgra32 RenderTargetBitmap. The template is
 * left resized and transformed afterwards. The balance path also takes the chart out of its
 * container and draws it through ForceRender before drawing the container over it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaVik.Client.GFX.Charts;
using Reports.Views;

namespace Reports
{
    public static class Reports
    {
        public static RenderTargetBitmap SaveBalanceChart(
            HtmlTemplate charts,
            int width = 695,
            int height = 189,
            double dpi = 96)
        {
            var bc = charts.BalanceChart;
            // Resources and DataContext are copied onto the chart before it leaves the visual
            // tree, which stops it inheriting either.
            bc.Resources = charts.Resources;
            bc.DataContext = charts.DataContext;
            charts.BalanceChartContainer.Children.Remove(bc);

            charts.Main.Width = width;
            charts.BalanceChartContainer.Height = height;

            // For example, dpi 192 gives scale 2 and a 1390x378 pixel bitmap, while the default 96
            // gives scale 1 and 695x189.
            var scale = dpi / 96;
            var st = new ScaleTransform(scale, scale);
            charts.BalanceChartContainer.Measure(new Size(width, height));
            charts.BalanceChartContainer.Arrange(new Rect(new Size(width, height)));
            charts.BalanceChartContainer.UpdateLayout();

            charts.BalanceChartContainer.LayoutTransform = st;

            bc.Dpi = new Size(dpi, dpi);
            bc.Width = width * scale;
            bc.Height = height * scale;

            var allSize = new Size(width * scale, height * scale);

            var i = new Image {Source = bc.ForceRender(new Size(bc.Width, bc.Height))};
            // The image is laid out at the unscaled width and height in device-independent units,
            // so the 96*scale DPI bitmap maps it onto its full pixel size.
            i.Measure(new Size(allSize.Width/scale, allSize.Height/scale));
            i.Arrange(new Rect(new Size(allSize.Width/scale, allSize.Height/scale)));

            // The fractional part of the pixel sizes is cut off by the int casts.
            var b = new RenderTargetBitmap((int) (width*scale), (int) (height*scale),
                96*scale, 96*scale, PixelFormats.Pbgra32);
            b.Render(i);
            // The container is drawn after the image, so it sits on top of the chart picture.
            b.Render((Visual) charts.BalanceChartContainer);
            return b;
        }

        public static RenderTargetBitmap SaveProfitabilityChart(
            HtmlTemplate charts,
            int width = 695,
            int height = 165,
            double dpi = 96)
        {
            charts.Main.Width = width;
            charts.ProfitabilityOfTradingChartContainer.Height = height;
            // The first pass measures with an effectively unbounded height, and the second pass
            // then fixes the requested height.
            charts.ProfitabilityOfTradingChartContainer.Measure(new Size(width, double.MaxValue));
            charts.ProfitabilityOfTradingChartContainer.Arrange(new Rect(new Size(width, double.MaxValue)));
            charts.ProfitabilityOfTradingChartContainer.UpdateLayout();

            var scale = dpi/96;
            var st = new ScaleTransform(scale, scale);
            charts.ProfitabilityOfTradingChartContainer.Measure(new Size(width, height));
            charts.ProfitabilityOfTradingChartContainer.Arrange(new Rect(new Size(width, height)));
            charts.ProfitabilityOfTradingChartContainer.UpdateLayout();

            charts.ProfitabilityOfTradingChartContainer.LayoutTransform = st;
            var b = new RenderTargetBitmap((int) (width*scale), (int) (height*scale),
                96*scale, 96*scale, PixelFormats.Pbgra32);
            b.Render((Visual) charts.ProfitabilityOfTradingChartContainer);
            return b;
        }
    }
}
