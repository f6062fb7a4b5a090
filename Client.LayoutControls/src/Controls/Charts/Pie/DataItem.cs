/*
 * Holds one chart entry: its numeric value and its label argument.
 */
namespace GarsaVik.Client.LayoutControls.Controls.Charts.Pie
{
    struct DataItem
    {
        public double Value { get; set; }

        public object Argument { get; set; }
    }
}
