/*
 * Shows the printer driver's document-properties dialog and copies the user's choices back into
 * the .NET printer and page settings, also keeping them as a PrintTicket in the static
 * DefaultPrintTicket. It works through two Win32 DEVMODE buffers: one taken from the current
 * settings, and a second, sized as the driver reports, that the dialog fills. Both buffers are
 * freed in the finally block whether the dialog is confirmed, cancelled or throws.
 * ShowAddPrinterWizzard starts the system add-printer wizard and blocks until it closes.
 */
namespace GarsaVik.Client.ViewModel
{
    using System;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.Printing;
    using System.Printing.Interop;
    using GarsaVik.Client.LayoutControls.Libraries;

    public class PrinterProperties
    {
        public PrinterProperties()
        {
        }

        public static PrintTicket DefaultPrintTicket
        { get; set; }

        public static bool GetPrinterProperties(PrinterSettings printerSettings, PageSettings pageSettings, string windowTitle)
        {
            var hDevMode = IntPtr.Zero;
            var hDevModeDefault = IntPtr.Zero;

            try
            {
                var printTicketConverter = new PrintTicketConverter(printerSettings.PrinterName, 1);
                
                // The window found by this title is passed as the owner of the driver dialog.
                var hWnd = NativeMethods.FindWindow(null, windowTitle);

                hDevMode = printerSettings.GetHdevmode(pageSettings);

                var pDevMode = NativeMethods.GlobalLock(hDevMode);

                // With mode 0 the call only returns the number of bytes the driver needs for its
                // DEVMODE buffer.
                var size = NativeMethods.DocumentProperties(hWnd, IntPtr.Zero, printerSettings.PrinterName, IntPtr.Zero, pDevMode, 0);
                hDevModeDefault = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);

                // Shows the dialog seeded from pDevMode and writes the result into
                // hDevModeDefault; the result equals IDOK only when the user confirms.
                var rezult = NativeMethods.DocumentProperties(hWnd, IntPtr.Zero, printerSettings.PrinterName, hDevModeDefault, pDevMode, (int)(NativeMethods.DocumentProperties_DM.IN_BUFFER | NativeMethods.DocumentProperties_DM.IN_PROMPT | NativeMethods.DocumentProperties_DM.OUT_BUFFER));

                // Unlocked here so that the handle can be freed in the finally block.
                NativeMethods.GlobalUnlock(hDevMode);

                if (rezult == NativeMethods.IDOK)
                {
                    var pDevModeArray = new byte[size];
                    
                    System.Runtime.InteropServices.Marshal.Copy(hDevModeDefault, pDevModeArray, 0, size);

                    DefaultPrintTicket = printTicketConverter.ConvertDevModeToPrintTicket(pDevModeArray);

                    // Both settings objects take the confirmed DEVMODE so later printing uses the
                    // dialog's choices; on cancel the method returns false and neither is changed.
                    printerSettings.SetHdevmode(hDevModeDefault);
                    pageSettings.SetHdevmode(hDevModeDefault);
                    
                    return true;
                }
            }
            finally
            {
                NativeMethods.GlobalFree(hDevMode);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(hDevModeDefault);
            }

            return false;
        }

        public static void ShowAddPrinterWizzard()
        {
            using (var p = new Process())
            {
                p.StartInfo.FileName = "rundll32.exe";
                p.StartInfo.Arguments = "shell32.dll,SHHelpShortcuts_RunDLL AddPrinter";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = true;
                p.EnableRaisingEvents = true;
                p.Start();
                // Blocks the calling thread until the wizard process exits, so callers can read
                // printer settings again right after.
                p.WaitForExit();
            }
        }
    }
}
