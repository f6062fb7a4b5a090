/*
 * Converts a System.Drawing Icon to a WPF ImageSource by turning it into a GDI bitmap handle,
 * copying that handle into a BitmapSource, then deleting the handle.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class IconUtilities
    {
        /// <summary>
        /// Convert <see cref="Icon"/> to <see cref="ImageSource"/>.
        /// </summary>
        /// <param name="icon"><see cref="Icon"/> instance to extend.</param>
        /// <returns>Converted <see cref="ImageSource"/>.</returns>
        public static ImageSource ToImageSource(this Icon icon)
        {
            Bitmap bitmap = icon.ToBitmap();
            IntPtr hBitmap = bitmap.GetHbitmap();

            ImageSource wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            // GetHbitmap allocates a GDI object that the garbage collector does not free, so it is
            // deleted here once copied; if DeleteObject reports failure, a Win32Exception is
            // thrown instead of returning the image.
            if (!NativeMethods.DeleteObject(hBitmap))
            {
                throw new System.ComponentModel.Win32Exception();
            }

            return wpfBitmap;
        }
    }
}
