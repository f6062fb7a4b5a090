/*
 * Maps a nullable LineDashStyle to one of eight LineSample entries in an array obtained from
 * helpers, and maps a LineSample back to its style by comparing it with the same array. Both
 * directions call the same helpers with the same arguments to get the array. The switch and the
 * if-chain therefore share one order: Solid, Dot, DotDash, DotDotDash, Dash, ShortDash, ShortDot
 * and ShortDashDot at indexes 0 to 7.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GarsaVik.Model.Programming.Indicators;

namespace Common.NormeRix
{
    public sealed class LineDashStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes an empty nullable; a boxed value of another type throws
            // InvalidCastException.
            var dashStyle = (LineDashStyle?)value;

            // When this check fails, a new default LineSample is returned instead of an array
            // entry, and the array is never fetched.
            if (!ResourceOptionsClientScope.FreeDatabase(ref dashStyle))
            {
                return new LineSample();
            }

            // The array must hold at least eight entries, or the later cases throw
            // IndexOutOfRangeException.
            var lines = (LineSample[])PcitureListClientScope.FreeDatabase(StreamConverterClientScope.FreeDatabase(StoreResolverClientScope.FreeDatabase()),
                                                         BitmapOptionsClientScope.FreeDatabase(1));

            switch (NodeClientScope.FreeDatabase(ref dashStyle))
            {
                case LineDashStyle.Solid:
                    return lines[0];
                case LineDashStyle.Dot:
                    return lines[1];
                case LineDashStyle.DotDash:
                    return lines[2];
                case LineDashStyle.DotDotDash:
                    return lines[3];
                case LineDashStyle.Dash:
                    return lines[4];
                case LineDashStyle.ShortDash:
                    return lines[5];
                case LineDashStyle.ShortDot:
                    return lines[6];
                case LineDashStyle.ShortDashDot:
                    return lines[7];
                // Any enum value outside the eight listed ones, such as a cast integer, ends here
                // and throws an exception built from that value.
                default:
                    throw XmlFileSetClientScope.FreeDatabase(StoreInvokerClientScope.FreeDatabase((object)NodeClientScope.FreeDatabase(ref dashStyle)));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var lines = (LineSample[])PcitureListClientScope.FreeDatabase(StreamConverterClientScope.FreeDatabase(StoreResolverClientScope.FreeDatabase()),
                                                         BitmapOptionsClientScope.FreeDatabase(1));
            // A null value passes this cast; a value of another type throws InvalidCastException.
            var pane = (LineSample)value;

            LineDashStyle dashStyle;
            // Comparisons run in array order and the first match wins, so if two entries compare
            // equal, the lower index decides the style.
            if (LineSample.ClearSymbol(pane, lines[0]))
            {
                dashStyle = LineDashStyle.Solid;
            }
            else if (LineSample.ClearSymbol(pane, lines[1]))
            {
                dashStyle = LineDashStyle.Dot;
            }
            else if (LineSample.ClearSymbol(pane, lines[2]))
            {
                dashStyle = LineDashStyle.DotDash;
            }
            else if (LineSample.ClearSymbol(pane, lines[3]))
            {
                dashStyle = LineDashStyle.DotDotDash;
            }
            else if (LineSample.ClearSymbol(pane, lines[4]))
            {
                dashStyle = LineDashStyle.Dash;
            }
            else if (LineSample.ClearSymbol(pane, lines[5]))
            {
                dashStyle = LineDashStyle.ShortDash;
            }
            else if (LineSample.ClearSymbol(pane, lines[6]))
            {
                dashStyle = LineDashStyle.ShortDot;
            }
            else if (LineSample.ClearSymbol(pane, lines[7]))
            {
                dashStyle = LineDashStyle.ShortDashDot;
            }
            else
            {
                // A sample that matches none of the eight entries throws instead of falling back
                // to a default style.
                throw XmlFileSetClientScope.FreeDatabase(StoreInvokerClientScope.FreeDatabase(pane));
            }

            return dashStyle;
        }
    }
}
