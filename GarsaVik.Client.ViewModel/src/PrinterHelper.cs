/*
 * Prints a single bitmap, such as a rendered chart, and helps the user find or install a printer
 * first. GetDefaultPrinter offers InstallPrinter when there is no valid default printer, and
 * InstallPrinter runs the add-printer wizard from PrinterProperties. PrintChartAsDocument stores
 * the image and target size in fields and starts a PrintDocument whose PrintPage handler reads
 * them, so those fields carry state between the two methods. Failures show a localized error
 * dialog and are logged with NLog, except inside PrintPage, where they are only logged.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using NLog;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Common.UI;

namespace GarsaVik.Client.ViewModel
{
    using GarsaVik.Client.Infrastructure;
    using GarsaVik.Model.Client.Login.Enums;

    /// <summary>
    /// PrinterHelper use for Print Chart as Document.
    /// </summary>
    internal sealed class PrinterHelper
    {
        /// <summary>
        /// Size of the rectangle the image is stretched into, in the page graphics' units;
        /// PrintChartAsDocument sets these before printing starts.
        /// </summary>
        private int _paperWidth;
        private int _paperHeight;
        private Bitmap _img;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public PrinterHelper()
        {
        }

        /// <summary>
        /// When reading the driver list throws, the error dialog is shown and null is returned, not
        /// an empty collection.
        /// </summary>
        public static ObservableCollection<string> GetAviablePrinterDrivers()
        {
            try
            {
                return new ObservableCollection<string>(Diagnostics.GetPrinterDrivers());
            }

            catch (Exception ex)
            {
                DialogFactory.CreateMessage(ResourcesLocalization.Resources.ChartPreviewViewModel_PrintError, MessageType.Error, false).ShowDialog();
                Logger.ErrorException(ex.Message, ex);
            }
            
            return null;
        }

        public static string GetDefaultPrinter()
        {
            // A new PrinterSettings refers to the system default printer, so IsValid is false when
            // there is no usable default.
            if (!new PrinterSettings().IsValid)
            {
                InstallPrinter();
            }

            // Read from a fresh instance so that a printer added by the wizard is picked up.
            return new PrinterSettings().PrinterName;
        }

        public static void InstallPrinter()
        {
            var messageDialog = DialogFactory.CreateMessage(ResourcesLocalization.Resources.ChartPreviewViewModel_AddPrinter, MessageType.Info, false);
            messageDialog.DetachActivity = true;
            bool? openMessage = messageDialog.ShowDialog();

            // The wizard runs only when the dialog returns true; false or null skips it.
            if (openMessage.HasValue && openMessage.Value)
            {
                try
                {
                    PrinterProperties.ShowAddPrinterWizzard();
                }
                catch (Exception ex)
                {
                    DialogFactory.CreateMessage(ResourcesLocalization.Resources.ChartPreviewViewModel_PrintError, MessageType.Error, false).ShowDialog();
                    Logger.ErrorException(ex.Message, ex);
                }
            }
        }

        public void PrintChartAsDocument(PrinterSettings printerSettings, PageSettings pageSettings, Bitmap img, int paperWidth, int paperHeight)
        {
            try
            {
                _img = img;
                _paperWidth = paperWidth;
                _paperHeight = paperHeight;

                // Print raises PrintPage on this thread, and PrintPage never sets HasMorePages, so
                // exactly one page is printed.
                var printDocument = new PrintDocument { PrinterSettings = printerSettings, DefaultPageSettings = pageSettings };
                printDocument.PrintPage += PrintPage;
                printDocument.Print();
            }
            catch (Exception ex)
            {
                DialogFactory.CreateMessage(ResourcesLocalization.Resources.ChartPreviewViewModel_PrintError, MessageType.Error, false).ShowDialog();
                Logger.ErrorException(ex.Message, ex);
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                // Stretches the whole image into a rectangle at the page origin without keeping
                // its aspect ratio; smoothing is turned off just above.
                e.Graphics.DrawImage(_img, new Rectangle(0, 0, _paperWidth, _paperHeight));
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
        }
    }
}
