/*
 * Draws a horizontal ruler instead of the standard tick bar. For each interval between Minimum and
 * Maximum it writes a number label, then a half-interval tick and two quarter-interval ticks, and
 * moves a running x position on by one interval width. Rendering stops entirely, rather than
 * clipping, as soon as the next label or tick would reach ActualWidth.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace GarsaVik.Client.LayoutControls
{
    public class HorizontalTickbar: TickBar
    {
        public HorizontalTickbar()
        {
        }

        protected override void OnRender(DrawingContext dc)
        {
            double x = 0;
            double maxWidth=this.Maximum-this.Minimum;
            // Pixel width of one interval: Minimum 0, Maximum 10, TickFrequency 2 and ActualWidth
            // 500 give 5 intervals and a step of 100.
            double step = this.ActualWidth / (maxWidth / this.TickFrequency);
            // Labels print the absolute value of this counter, so successive labels read 2, 1, 0,
            // 1, 2, 3, independent of Minimum.
            int tickValue = -2;
            for (double i = this.Minimum; i <= this.Maximum; i += this.TickFrequency)
            {
                var invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
                string tickText = System.Math.Abs(tickValue).ToString(invariantCulture);
                var formattedText = new FormattedText(tickText, invariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, System.Windows.Media.Brushes.Black);
                // The WinForms-measured width drives both the right-edge check and the label's
                // leftward shift.
                System.Drawing.Size textSize = System.Windows.Forms.TextRenderer.MeasureText(tickText, new System.Drawing.Font("Arial", 10f));

                if (!this.IsInTheBottomRegion(x, textSize.Width / 2f))
                    return;

                dc.DrawText(formattedText, new System.Windows.Point(x - textSize.Width / 4f, 1));

                // Minor ticks sit at step/2 (longer, y 5 to 9) and at step/4 and 3·step/4 (short,
                // y 7 to 8); each is checked before drawing, so the last interval can end partway.
                if (!this.IsInTheBottomRegion(x, step / 2))
                    return;

                dc.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 1), new System.Windows.Point((x) + step / 2, 9), new System.Windows.Point((x) + step / 2, 5));

                if (!this.IsInTheBottomRegion(x, step / 4))
                    return;
                dc.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 1), new System.Windows.Point((x) + step / 4, 7), new System.Windows.Point((x) + step / 4, 8));

                if (!this.IsInTheBottomRegion(x, (step / 4) * 3))
                    return;
                dc.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 1), new System.Windows.Point(((x) + (step / 4) * 3), 7), new System.Windows.Point(((x) + (step / 4) * 3), 8)); 
          

                x += step;
                tickValue++;
            }
        }

        /// <summary>
        /// True only while the offset from the running x stays strictly left of ActualWidth.
        /// </summary>
        private bool IsInTheBottomRegion(double runningWidth, double previousWidth)
        {
            return runningWidth + previousWidth < this.ActualWidth;
        }
    }
}
