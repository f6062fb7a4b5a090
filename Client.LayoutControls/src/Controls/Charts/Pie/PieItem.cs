/*
 * One pie data point: its numeric value and the argument shown as its label.
 */
using GarsaVik.Client.LayoutControls.Tools.Mathematica;

namespace GarsaVik.Client.LayoutControls.Controls.Charts.Pie
{
    internal struct PieItem
    {
        public double Value { get; set; }
        public object Argument { get; set; }
    }
}
