/*
 * Puts an image, a text string or a named-format payload on the system clipboard by routing each
 * public overload into one private routine. That routine starts a dedicated STA thread, because
 * the WPF Clipboard needs a single-threaded apartment. It blocks the caller with Join until that
 * thread ends. Inside the thread each write is retried after a short sleep when it throws, and
 * failures are only logged, never rethrown.
 */
using NLog;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public class ClipboardHelper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public static void CopyToClipboard(BitmapImage image, int NumberOfTries = 10, int DelayTime = 50)
        {
            SetClipBoard(image, null, null, NumberOfTries, DelayTime);
        }

        public static void CopyToClipboard(string text, int NumberOfTries = 10, int DelayTime = 50)
        {
            // The text travels in the format slot with data left null, which is the case
            // SetClipBoard treats as plain text.
            SetClipBoard(null, text, null, NumberOfTries, DelayTime);
        }

        public static void CopyToClipboard(string format, string data, int NumberOfTries = 10, int DelayTime = 50)
        {
            SetClipBoard(null, format, data, NumberOfTries, DelayTime);
        }

        private static void SetClipBoard(BitmapImage image, string format = null, object data = null, int NumberOfTries = 10, int DelayTime = 50)
        {
            // With all three inputs null nothing is copied, a warning is logged and no thread is
            // started.
            if (image == null && format == null && data == null)
            {
                Log.Warn("Попытка скопировать в буфер пустое значение");
                return;
            }
            // A frozen copy of the image can be read from the STA thread.
            if (image != null && !image.IsFrozen)
            {
                image = image.Clone();
                if (image.CanFreeze)
                    image.Freeze();
            }
            var thread = new Thread(() =>
            {
                var _howManyTimesTried = "";
                // With the defaults of 10 tries and 50 ms, a clipboard that stays busy costs about
                // 500 ms of sleeping before the loop gives up silently. A NumberOfTries of 0
                // copies nothing and logs nothing.
                for (int i = 0; i < NumberOfTries; i++)
                {
                    try
                    {
                        if (image != null)
                        {
                            _howManyTimesTried = "copyImage";
                            Clipboard.SetImage(image);
                        }
                        if (format != null && data == null)
                        {
                            _howManyTimesTried = "copyText";
                            Clipboard.SetText(format);
                        }

                        if (format != null && data != null)
                        {
                            _howManyTimesTried = "copyDate";
                            Clipboard.SetData(format, data);
                        }
                    }
                    catch
                    {
                        Log.Warn("Ошибка копирования  с типом {0}. Попытка {1} из {2}", _howManyTimesTried,
                            i + 1, NumberOfTries);
                        Thread.Sleep(DelayTime);
                        continue;
                    }
                    // Reached only when no write threw, so the first success ends the retries.
                    break;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }
    }
}
