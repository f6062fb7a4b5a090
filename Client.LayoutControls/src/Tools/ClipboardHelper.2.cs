/*
 * Copies an image, a text or a string in a named format to the system clipboard, retrying on
 * failure. The three public overloads all funnel into Copy. Copy runs the clipboard calls on a new
 * STA thread, because the WPF Clipboard needs a single-threaded apartment, and blocks the caller
 * until that thread ends. Each failed attempt is logged and followed by a sleep of DelayTime
 * milliseconds, up to NumberOfTries attempts.
 */
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using NLog;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public class ClipboardHelper
    {
        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();

        public static void CopyToClipboard(BitmapImage image, int NumberOfTries = 10, int DelayTime = 50)
        {
            Copy(image, null, null, NumberOfTries, DelayTime);
        }

        public static void CopyToClipboard(string text, int NumberOfTries = 10, int DelayTime = 50)
        {
            Copy(null, text, null, NumberOfTries, DelayTime);
        }

        public static void CopyToClipboard(string format, string data, int NumberOfTries = 10, int DelayTime = 50)
        {
            // A null data makes Copy treat format as plain text and call SetText with it.
            Copy(null, format, data, NumberOfTries, DelayTime);
        }

        private static void Copy(BitmapImage image, string text_or_format = null, object data = null,
            int NumberOfTries = 10, int DelayTime = 50)
        {
            if (image == null && text_or_format == null && data == null)
            {
                _logger.Debug("ClipboardHelper: no arguments");
                return;
            }

            // GetAsFrozen returns a frozen copy that the copy thread may read; an unfrozen image
            // belongs to the thread that created it.
            if (image != null && !image.IsFrozen && image.CanFreeze)
                image = (BitmapImage)image.GetAsFrozen();

            var copyThread = new Thread(() =>
            {
                string copied = "";
                // With the defaults of 10 tries and 50 ms, at most ten attempts run and failures
                // add at most about 500 ms of sleep. A zero or negative count copies nothing.
                for (int i = 0; i < NumberOfTries; i++)
                {

                    try
                    {
                        if (image != null)
                        {
                            copied = "image";
                            Clipboard.SetImage(image);
                        }

                        if (text_or_format != null && data == null)
                        {
                            copied = "text";
                            Clipboard.SetText(text_or_format);
                        }

                        if (text_or_format != null && data != null)
                        {
                            copied = "data";
                            Clipboard.SetData(text_or_format, data);
                        }
                    }
                    catch
                    {
                        // copied names the last branch entered before the throw, and i + 1 counts
                        // attempts from 1.
                        _logger.Error("Failed copy " + copied + " to clipboard. That was " + (i + 1) + " try");
                        Thread.Sleep(DelayTime);
                        continue;
                    }
                    // Reached only when every clipboard call in the try succeeded.
                    break;
                }
            });

            copyThread.SetApartmentState(ApartmentState.STA);
            copyThread.Start();
            // Join makes the call synchronous, so the caller waits through every retry. All
            // exceptions are caught inside the thread, so none reach the caller.
            copyThread.Join();
        }
    }
}
