using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace GarsaVik.Client.LayoutControls.Tools
{
    /// <summary>
    /// A cursor of the standard arrow with a themed image drawn beside it; the native cursor is
    /// destroyed on Dispose.
    /// </summary>
    public sealed class Win32Cursor : IDisposable
    {
        private readonly SafeIconHandle _handle;

        /// <param name="imageKey">Resource key of the image, for example one of ColorScheme.Images.</param>
        public Win32Cursor(object imageKey)
        {
            var image = (BitmapSource)Application.Current.FindResource(imageKey);
            _handle = new SafeIconHandle(CursorHelper.CreateIcon(image));
            Cursor = new System.Windows.Forms.Cursor(_handle.DangerousGetHandle());
        }

        public System.Windows.Forms.Cursor Cursor { get; private set; }

        public void Dispose()
        {
            Cursor.Dispose();
            _handle.Dispose();
        }
    }
}
