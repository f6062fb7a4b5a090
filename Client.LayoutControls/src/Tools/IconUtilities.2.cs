/*
 * Converts a GDI+ Icon to a WPF ImageSource by way of an HBITMAP, and frees that handle once WPF
 * has copied it.
 */
using System;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools
{

  public static class IconUtilities
  {
    public static ImageSource ToImageSource(this System.Drawing.Icon icon)
    {
      var bitmap = icon.ToBitmap();

      // GetHbitmap creates a GDI object that the caller must free. If DeleteObject fails, a
      // Win32Exception is raised.
      var handle = bitmap.GetHbitmap();
      var os = System.Windows.Int32Rect.Empty;
      var iso = BitmapSizeOptions.FromEmptyOptions();
      //http://stackoverflow.com/questions/1546091/wpf-createbitmapsourcefromhbitmap-memory-leak
      var imgSource = Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, os, iso);
      //Solve the bug of memory overflow 
      if (!NativeMethods.DeleteObject(handle))
        throw new Win32Exception();
      return imgSource;
    }
  }


}
