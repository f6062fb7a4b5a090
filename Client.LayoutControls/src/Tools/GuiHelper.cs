/*
 * Converts between Windows Forms controls, System.Drawing bitmaps and WPF bitmap types, resizes
 * WPF images, and saves rendered visuals or bitmaps to files. Conversions go through a
 * MemoryStream in an encoded format: ConvertToBitmapImage saves as BMP and decodes the result into
 * a frozen BitmapImage, while GetImage encodes with a BitmapEncoder and copies the decoded pixels
 * into a new Bitmap. GetBitmapImage chains GetBitmap and ConvertToBitmapImage and disposes the
 * intermediate bitmap. Each method that takes an encoder adds a frame to it, so reusing one
 * encoder instance adds a further frame on every call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class GuiHelper
    {
        public static Bitmap GetBitmap(this Control control)
        {
            // The bitmap takes the control's current pixel size; a control with zero width or
            // height makes the Bitmap constructor throw.
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp;
        }
        
        public static BitmapImage GetBitmapImage(this Control control)
        {
            Bitmap bmp = GetBitmap(control);
            // The finally disposes the GDI+ bitmap whether or not conversion throws; the returned
            // BitmapImage no longer needs it because OnLoad caching has already copied the pixels.
            try
            {
                BitmapImage bi = ConvertToBitmapImage(bmp);
                return bi;
            }
            finally
            {
                if (bmp != null)
                    bmp.Dispose();
            }
            
        }

        /// <summary>
        /// Convert a system.drawing.bitmap to a BitmapImage
        /// </summary>
        /// <returns></returns>
        public static BitmapImage ConvertToBitmapImage(this Bitmap bmp)
        {
            BitmapImage bi = new BitmapImage();
            MemoryStream ms = new MemoryStream();
            try
            {
                bmp.Save(ms, ImageFormat.Bmp);
                // Rewinding is needed because Save leaves the stream position at the end, and the
                // decoder reads from the current position.
                ms.Seek(0, SeekOrigin.Begin);

                bi.BeginInit();
                // OnLoad makes EndInit read the whole stream immediately, which is what allows the
                // finally block to dispose the stream right afterwards.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.StreamSource = ms;
                bi.EndInit();
            }
            finally
            {
                if(ms != null)
                    ms.Dispose();
            }

            // Freezing makes the image read-only so it can be used from threads other than the one
            // that created it.
            bi.Freeze();
            return bi;
        }

        /// <summary>
        /// converts from BitmapImage to Image
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static System.Drawing.Image GetImage(this BitmapSource bmp)
        {
            // PNG is lossless, so the pixels come through the round trip into System.Drawing
            // unchanged.
            return GetImage(bmp, new PngBitmapEncoder());
        }

        public static System.Drawing.Image GetImage(this BitmapSource bmp, BitmapEncoder encoder)
        {
            System.Drawing.Image source;
            MemoryStream ms = new MemoryStream();
            try
            {
                encoder.Frames.Add(BitmapFrame.Create(bmp));
                encoder.Save(ms);
                using (System.Drawing.Image loaded = System.Drawing.Image.FromStream(ms))
                {
                    // Copy the pixels so the returned image no longer depends on the stream.
                    source = new Bitmap(loaded);
                }
            }
            finally
            {
              if(ms != null)
                  ms.Dispose();
            }

            return source;
        }

        public static ImageSource CreateResizedImage(this ImageSource source, int width, int height, int dpiX = 96, int dpiY = 96)
        {
            // The source is stretched into this rectangle, so the aspect ratio is not kept: a
            // 200x100 image resized to 50x50 comes out squashed to 50x50.
            Rect rect = new Rect(0, 0, width, height);

            DrawingGroup drinkDrawGroup = new DrawingGroup();

            RenderOptions.SetBitmapScalingMode(drinkDrawGroup, BitmapScalingMode.HighQuality);
            drinkDrawGroup.Children.Add(new ImageDrawing(source, rect));

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawDrawing(drinkDrawGroup);
            }

            // The pixel size is width by height whatever the dpi; dpi only sets the reported
            // physical size, e.g. 100 px at 192 dpi reports 50 device-independent units.
            RenderTargetBitmap resizedImage = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Default);
            resizedImage.Render(drawingVisual);

            return resizedImage;
        }

        /// <summary>
        /// Save FrameworkElement using custom BitmapEncoder
        /// </summary>
        public static void SaveUsingEncoder(this FrameworkElement visual, string path, BitmapEncoder encoder)
        {
            int width = (int)visual.ActualWidth;
            int height = (int)visual.ActualHeight;
            // ActualWidth and ActualHeight are zero before layout, so RenderSize is tried next; if
            // either dimension is still zero the method returns without writing a file.
            if (width == 0 || height == 0)
            {
                width = (int)visual.RenderSize.Width;
                height = (int)visual.RenderSize.Height;
            }
            if (width == 0 || height == 0)
                return;

            // At 96 dpi one device-independent unit maps to one pixel; the int casts above
            // truncate fractional sizes, e.g. 100.7 becomes 100.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            BitmapFrame frame = BitmapFrame.Create(bitmap);
            encoder.Frames.Add(frame);

            // File.Create overwrites any existing file at path.
            using (var stream = File.Create(path))
            {
                encoder.Save(stream);
            }
        }

        /// <summary>
        /// Save bitmap using custom BitmapEncoder
        /// </summary>
        public static void SaveUsingEncoder(this System.Windows.Media.Imaging.BitmapSource bitmap, string path, BitmapEncoder encoder)
        {
            BitmapFrame frame = BitmapFrame.Create(bitmap);
            encoder.Frames.Add(frame);

            using (var stream = File.Create(path))
            {
                encoder.Save(stream);
            }
        }
    }
}
