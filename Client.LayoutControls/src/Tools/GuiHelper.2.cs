/*
 * Extension helpers that turn WinForms controls into GDI+ bitmaps and WPF BitmapImages, turn WPF
 * bitmap sources back into GDI+ images, resize ImageSources and save visuals or bitmaps to files.
 * A control is drawn into a Bitmap, written as a BMP stream and loaded into a frozen BitmapImage.
 * In the other direction, a BitmapSource is encoded (PNG by default) and decoded into a GDI+
 * Bitmap.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GarsaVik.Client.LayoutControls.Tools
{
  public static class GuiHelper
  {
    /// <summary>
    /// The caller owns the returned Bitmap and must dispose it.
    /// </summary>
    public static Bitmap GetBitmap(this System.Windows.Forms.Control control)
    {
      var bmp = new Bitmap(control.Width, control.Height);
      control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
      return bmp;
    }


    public static BitmapImage GetBitmapImage(this System.Windows.Forms.Control control)
    {
        // The intermediate Bitmap can be disposed here because ConvertToBitmapImage decodes it
        // fully before returning.
        using (var bmp = GetBitmap(control))
        {
            var bmpMage = ConvertToBitmapImage(bmp);
            return bmpMage;
        }
    }

    public static BitmapImage ConvertToBitmapImage(this Bitmap bmp)
    {
      var bitmapImage = new BitmapImage();
      using (var ms = new MemoryStream())
      {
        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
        ms.Position = 0;
        bitmapImage.BeginInit();
        bitmapImage.StreamSource = ms;
        // OnLoad decodes the image during EndInit, so the stream can be disposed afterwards.
        // Freeze then makes the image usable across threads.
        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImage.EndInit();
      }
      bitmapImage.Freeze();
      return bitmapImage;
    }

    public static Image GetImage(this BitmapSource bmp)
    {
      return GetImage(bmp, new PngBitmapEncoder());
    }

    /// <summary>
    /// Adds a frame to the given encoder, so an encoder that already holds frames would add this
    /// image after them.
    /// </summary>
    public static Image GetImage(this BitmapSource bmp, BitmapEncoder encoder)
    {
      Image im;
      using (MemoryStream outStream = new MemoryStream())
      {
        encoder.Frames.Add(BitmapFrame.Create(bmp));
        encoder.Save(outStream);
        // GDI+ Bitmaps generally need their stream for their lifetime, so the decoded image is
        // copied into a Bitmap that does not depend on the stream.
        using (var decoded = new Bitmap(outStream))
        {
          im = new Bitmap(decoded);
        }
      }
      return im;
    }


    /// <summary>
    /// Stretches the source into a width-by-height rectangle with high-quality scaling and does not
    /// keep the aspect ratio. For example, a 200×100 source resized to 50×50 is squashed
    /// horizontally.
    /// </summary>
    public static ImageSource CreateResizedImage(this ImageSource source, int width, int height, int dpiX = 96, int dpiY = 96)
    {
      var rect = new System.Windows.Rect(0, 0, width, height);

      var group = new DrawingGroup();
      RenderOptions.SetBitmapScalingMode(group, BitmapScalingMode.HighQuality);
      group.Children.Add(new ImageDrawing(source, rect));

      var drawingVisual = new DrawingVisual();
      using (var drawingContext = drawingVisual.RenderOpen())
        drawingContext.DrawDrawing(group);


      var resizedImage = new RenderTargetBitmap(
          width, height,         // Resized dimensions
          dpiX, dpiY,                // Default DPI values
          PixelFormats.Default);  // Default pixel format
      resizedImage.Render(drawingVisual);

      return resizedImage;
    }

    public static void SaveUsingEncoder(this FrameworkElement visual, string path, BitmapEncoder encoder)
    {

      // The casts truncate, so an ActualWidth of 100.7 gives 100. DesiredSize is used when the
      // element has not been laid out yet.
      var width = (int)visual.ActualWidth;
      var height = (int)visual.ActualHeight;
      if (width == 0 || height == 0)
      {
        width = (int)visual.DesiredSize.Width;
        height = (int)visual.DesiredSize.Height;
      }
      // If both sizes are zero, the method returns without creating any file.
      if (width == 0 || height == 0)
      {
        return;
      }
      var bitmap = new RenderTargetBitmap(width, height, 96d, 96d, PixelFormats.Pbgra32);
      bitmap.Render(visual);
      var frame = BitmapFrame.Create(bitmap);
      encoder.Frames.Add(frame);

      // File.Create overwrites any existing file at the path.
      using (var stream = File.Create(path))
      {
        encoder.Save(stream);
      }
    }

    public static void SaveUsingEncoder(this BitmapSource bitmap, string path, BitmapEncoder encoder)
    {
      var frame = BitmapFrame.Create(bitmap);
      encoder.Frames.Add(frame);

      using (var stream = File.Create(path))
      {
        encoder.Save(stream);
      }
    }
  }

}
