/*
 * Builds a native cursor handle that shows the system arrow cursor with a caller-supplied image
 * drawn over it. The arrow is loaded, turned into a WPF bitmap and then into a System.Drawing
 * image, and both images are painted onto a 64x64 bitmap. That bitmap's icon info is then reused
 * with a top-left hotspot to create a cursor through CreateIconIndirect. The temporary icon, its
 * bitmaps and both drawing images are released here; the returned cursor handle is not.
 */
namespace Client.LayoutControls
{
    using System.Windows.Media.Imaging;
    using global::GarsaVik.Client.LayoutControls.Libraries;
	using System.Windows.Interop;
	using System;
	using System.Windows;

	internal static class ArrowOverlayCursorBuilder
	{
		internal static IntPtr Create(BitmapSource overlay)
		{
			NativeMethods.IconInfo cii;

			cii = new NativeMethods.IconInfo();
			//get the arrow cursor
			IntPtr cur = NativeMethods.LoadCursor(IntPtr.Zero, NativeMethods.LPCTSTR.IDC_ARROW);
			//get the arrow cursor icon
			BitmapSource CursorIcon = Imaging.CreateBitmapSourceFromHIcon(cur, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			System.Drawing.Image cursor = global::GarsaVik.Client.LayoutControls.Tools.GuiHelper.GetImage(CursorIcon);
			try
			{
				System.Drawing.Image img = global::GarsaVik.Client.LayoutControls.Tools.GuiHelper.GetImage(overlay);
				try
				{
					//combine them
					using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(64, 64))
					{
						using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
						{
							g.DrawImage(cursor, 0, 0);
							// The overlay starts at (12, 14) on the 64x64 canvas, so anything
							// wider than 52 or taller than 50 pixels is clipped at the edge.
							g.DrawImage(img, 12, 14);
							//get the Icon
							IntPtr ptr = bmp.GetHicon();
							//read the icon info
							bool null255 = NativeMethods.GetIconInfo(ptr, ref cii);
							// A (0, 0) hotspot puts the click point at the top-left corner where
							// the arrow was drawn, and fIcon false makes CreateIconIndirect
							// produce a cursor rather than an icon.
							cii.xHotspot = 0;
							cii.yHotspot = 0;
							cii.fIcon = false;
							//create a Cursor
							IntPtr IcnPtr = NativeMethods.CreateIconIndirect(ref cii);

							//cleanup
							bool del = NativeMethods.DeleteObject(cii.hbmColor);
							bool del1 = NativeMethods.DeleteObject(cii.hbmMask);
							bool del256 = NativeMethods.DeleteObject(cur);
							// The icon from GetHicon was needed only to read its bitmaps, so it is
							// destroyed here and only IcnPtr leaves the method.
							bool dauiio = NativeMethods.DestroyIcon(ptr);

							return IcnPtr;
						} //g
					} //bmp
				} //overlay
				finally
				{
					if (img != null)
						img.Dispose();
				}
			} //cursor image
			finally
			{
				if (cursor != null)
					cursor.Dispose();
			}
		}
	}
}
