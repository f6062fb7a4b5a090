/*
 * Renders a chart image onto a white bitmap with a header title, two underline rules and a thin
 * border. One overload sizes the bitmap to the chart plus the configured outline. The other uses a
 * paper size and requires margins. Both call DrawTemplate first, because it paints the whole
 * canvas white, and only then draw the chart on top.
 */
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace GarsaVik.Client.ViewModel
{
    public class ChartPreviewImage
    {
        public static Bitmap GenerateImage(Image chartImage, string header, bool isGrayStyleSelected)
        {
            var borderSize = GarsaVikParameters.Documents.PreviewSaveImage.DocumentOutline;
            // Canvas size is the chart size plus the outline on each side, so an 800x600 chart
            // with 20-pixel borders on every side gives 840x640.
            var graphicsWidth = chartImage.Width + borderSize.Left + borderSize.Right;
            var graphicsHeight = chartImage.Height + borderSize.Top + borderSize.Bottom;
            var bitmapContainingImage = new Bitmap(graphicsWidth, graphicsHeight);
            using (var graphics = Graphics.FromImage(bitmapContainingImage))
            {
                // Null margins make DrawTemplate derive its margins from the same outline used for
                // sizing here.
                DrawTemplate(graphics, header, graphicsWidth, graphicsHeight, null, chartImage.Width, chartImage.Height, isGrayStyleSelected);
                // The offset of 5 scaled units up lines the chart up with the border, which
                // DrawTemplate places 6 units above the outline top.
                graphics.DrawImageUnscaled(chartImage, borderSize.Left, borderSize.Top - CommonHelper.GetSizeRelativeToDpiX(5));
            }
            return bitmapContainingImage;
        }

        public static Bitmap GenerateImage(Image chartImage, string header, PaperSize pageSize, Margins margin = null, double aspectRatio = 0.7069555302166477)
        {
            // A null margin, including the default, throws before any bitmap is created.
            if (margin == null)
            {
                throw new System.Exception("margins is null");
            }

            var bitmapContainingImage = new Bitmap(pageSize.Width, pageSize.Height);

            using (var graphics = Graphics.FromImage(bitmapContainingImage))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                DrawTemplate(graphics, header, pageSize.Width, pageSize.Height, margin, chartImage.Width, chartImage.Height);
                // The chart is drawn at its own size, 25 scaled units below the top margin, one
                // row inside the border drawn at 24.
                graphics.DrawImage(chartImage, margin.Left, margin.Top + CommonHelper.GetSizeRelativeToDpiX(25), chartImage.Width, chartImage.Height);
            }
            return bitmapContainingImage;
        }

        private static void DrawTemplate(Graphics graphics, string header, int width, int height, Margins margin = null, int imgWidth = 0, int imgHeight = 0, bool isGrayStyleSelected = false)
        {
            var imageMargins = margin;
            var borderSize = GarsaVikParameters.Documents.PreviewSaveImage.DocumentOutline;
            if (imageMargins == null)
            {
                // Without margins, the header is raised 30 scaled units above the outline top.
                imageMargins = new Margins(borderSize.Left, borderSize.Right, borderSize.Top - CommonHelper.GetSizeRelativeToDpiX(30), borderSize.Bottom);
            }

            var fontTitle = GarsaVikParameters.Documents.PreviewSaveImage.Font;
            var brushTitle = GarsaVikParameters.Documents.PreviewSaveImage.Brush;
            var brushGray = new SolidBrush(Color.FromArgb(108, 142, 190));
            graphics.FillRectangle(new SolidBrush(Color.White), 0, 0, width, height);
            graphics.DrawString(header, fontTitle, brushTitle, imageMargins.Left, imageMargins.Top);
            int imageLine1Offset = CommonHelper.GetSizeRelativeToDpiX(17);
            int imageLine2Offset = CommonHelper.GetSizeRelativeToDpiX(20);
            // Both rules span exactly the chart width, at 17 and 20 scaled units below the
            // header's top.
            graphics.DrawLine(new Pen(brushGray, 2), imageMargins.Left, imageMargins.Top + imageLine1Offset, imageMargins.Left + imgWidth, imageMargins.Top + imageLine1Offset);
            graphics.DrawLine(new Pen(brushGray, 1), imageMargins.Left, imageMargins.Top + imageLine2Offset, imageMargins.Left + imgWidth, imageMargins.Top + imageLine2Offset);

            var brushBorder = new SolidBrush(isGrayStyleSelected ? Color.Black : Color.FromArgb(158, 158, 158));
            // The rectangle runs from one pixel left of and one pixel above the chart to one pixel
            // past its right and bottom edges.
            graphics.DrawRectangle(new Pen(brushBorder), imageMargins.Left - 1, imageMargins.Top + CommonHelper.GetSizeRelativeToDpiX(24), imgWidth + 1, imgHeight + 1);
        }
    }
}
