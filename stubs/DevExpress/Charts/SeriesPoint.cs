// Stand-in for the DevExpress WPF controls: a point of a chart series (its argument as text and
// its value) and the collection of a series' points, as the report charts fill them.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace DevExpress.Xpf.Charts
{
    public partial class SeriesPoint
    {
        public SeriesPoint(object argument, double value)
        {
            Argument = Convert.ToString(argument, CultureInfo.InvariantCulture);
            Value = value;
        }

        public string Argument { get; set; }

        public double Value { get; set; }
    }

    public class SeriesPointCollection : ObservableCollection<SeriesPoint>
    {
    }
}
