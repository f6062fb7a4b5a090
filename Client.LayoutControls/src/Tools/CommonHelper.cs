/*
 * Static helpers for DPI-aware sizing and for a short version string. DpiXScale and DpiYScale are
 * computed once in the static constructor from the nonpublic static SystemParameters.PixelPerDip
 * property, read by reflection. DpiX and DpiY are worked out lazily on first read from the main
 * window's device transform and then cached. The size helpers scale a 96-DPI value by DpiX, and
 * TransformPointRegardlessOfDpi maps a device point back to device-independent units through the
 * main window.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class CommonHelper
    {
        private const double StandartDpi = 96.0;
        private const double HardcodedSwScreenDpiProperty = 96.0;
        /// <summary>
        /// -1 marks a value not yet computed; the getters replace it on first use and never refresh
        /// it.
        /// </summary>
        private static double _dpix = -1;
        private static double _dpiy = -1;
        private static double _dpixscale;
        private static double _dpiyscale;

        static CommonHelper()
        {
            // Both scales divide 96 by the same reflected value, so they are always equal; a
            // PixelPerDip of 1 gives 96 for each.
            _dpixscale = HardcodedSwScreenDpiProperty / (int)typeof(SystemParameters).GetProperty("PixelPerDip", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null, null);
            _dpiyscale = HardcodedSwScreenDpiProperty/(int)typeof(SystemParameters).GetProperty("PixelPerDip",System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null, null);
        }

        public static string ToDisplayVersion(this Version version)
        {
            return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }

        public static double DpiXScale
        {
            get { return _dpixscale; }
            private set { _dpixscale = value; }
        }

        public static double DpiYScale
        {
            get { return _dpiyscale; }
            private set { _dpiyscale = value; }
        }

        public static double DpiX 
        {
            get
            {
                // M11 is device pixels per device-independent unit, so a value of 1.25 gives 120
                // DPI.
                if (_dpix < 0)
                {
                    var m = GetTransformToDevice();
                    _dpix = m.M11  * HardcodedSwScreenDpiProperty;
                }
                return _dpix;
            }
        }

        public static double DpiY
        {
            get
            {
                if (_dpiy < 0)
                {
                    var m = GetTransformToDevice();
                    _dpiy = m.M22 * HardcodedSwScreenDpiProperty;
                }
                return _dpiy;
            }
        }

        private static Matrix GetTransformToDevice()
        {
            // This needs Application.Current and its MainWindow. Until the window has a
            // presentation source and composition target, the fallback matrix is returned.
            var source = PresentationSource.FromVisual(Application.Current.MainWindow);
            if (source != null)
                if (source.CompositionTarget != null)
                    return source.CompositionTarget.TransformToDevice;
            // The fallback has M11 and M22 of 1, so DpiX or DpiY first read at this point comes
            // out as 96 and stays cached.
            return new Matrix(1.0, 1.0, 1.0, 1.0, 0.0, 0.0);
        }

        public static double GetSizeRelativeToDpiX(double value)
        {
            // At 96 DPI the value passes through unchanged; otherwise it is scaled, so 10 at 120
            // DPI becomes 12.5.
            if (Math.Abs(StandartDpi - DpiX) < Double.Epsilon)
            {
                return value;
            }
            var size = value * DpiX / StandartDpi;
            return size;
        }

        public static int GetSizeRelativeToDpiX(int value)
        {
            if (Math.Abs(StandartDpi - DpiX) < Double.Epsilon)
            {
                return value;
            }
            var size = value * DpiX / StandartDpi;
            // The cast truncates: 10 at 144 DPI gives 15, but 7 at 120 DPI gives 8.75 and returns
            // 8.
            return (int)size;
        }

        public static Point TransformPointRegardlessOfDpi(Point value)
        {
            var source = PresentationSource.FromVisual(Application.Current.MainWindow);
            if(source != null)
                if (source.CompositionTarget != null)
                {
                    // TransformFromDevice divides out the DPI scale, so at 1.5 scaling the device
                    // point (150, 300) maps to (100, 200).
                    Matrix m = source.CompositionTarget.TransformFromDevice;
                    return m.Transform(value);
                }
            return value;
        }
    }
}
