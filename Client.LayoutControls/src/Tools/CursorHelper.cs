/*
 * Builds a Win32 cursor handle that shows the standard arrow with a given image drawn beside it.
 * It composites both into a bitmap and turns the result into a cursor through native icon calls.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools
{
    internal static class CursorHelper
    {
        internal static IntPtr CreateIcon(BitmapSource iconBitmapSource)
        {
            NativeMethods.IconInfo tmp = new NativeMethods.IconInfo();
            // Standard cursor
            var hNativeCursor = NativeMethods.LoadCursor(IntPtr.Zero, NativeMethods.LPCTSTR.IDC_ARROW);
            BitmapSource modifiedCursor = Imaging.CreateBitmapSourceFromHIcon(hNativeCursor,
                System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            using (var imageCursor = GuiHelper.GetImage(modifiedCursor))
            using (var imageIcon = GuiHelper.GetImage(iconBitmapSource))
            using (var cursorBitmap = new System.Drawing.Bitmap(64, 64))
            using (var g = System.Drawing.Graphics.FromImage(cursorBitmap))
            {
                g.DrawImage(imageCursor, 0, 0);
                g.DrawImage(imageIcon, 12, 14);

                var iconHandle = cursorBitmap.GetHicon();
                NativeMethods.GetIconInfo(iconHandle, ref tmp);
                // A hotspot of (0, 0) puts the click point at the arrow tip in the top-left
                // corner, and fIcon false makes CreateIconIndirect build a cursor rather than an
                // icon.
                tmp.xHotspot = 0;
                tmp.yHotspot = 0;
                tmp.fIcon = false;

                var result = NativeMethods.CreateIconIndirect(ref tmp);

                // GetIconInfo hands back color and mask bitmaps that the caller must delete. These
                // and the other temporary handles are released here, while the returned handle
                // belongs to the caller.
                NativeMethods.DeleteObject(tmp.hbmColor);
                NativeMethods.DeleteObject(tmp.hbmMask);
                NativeMethods.DeleteObject(hNativeCursor);
                NativeMethods.DestroyIcon(iconHandle);

                return result;
            }
        }
    }
}
