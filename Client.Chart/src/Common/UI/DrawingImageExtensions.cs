using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common.UI
{
    /// <summary>
    /// Turns a vector image from the colour scheme into a bitmap for a menu icon.
    /// </summary>
    internal static class DrawingImageExtensions
    {
        public static BitmapImage ToImage(this DrawingImage drawingImage)
        {
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                context.DrawImage(drawingImage, new Rect(0, 0, drawingImage.Width, drawingImage.Height));
            }

            var bitmap = new RenderTargetBitmap((int)System.Math.Ceiling(drawingImage.Width), (int)System.Math.Ceiling(drawingImage.Height), 96d, 96d, PixelFormats.Pbgra32);
            bitmap.Render(visual);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;

            var image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
