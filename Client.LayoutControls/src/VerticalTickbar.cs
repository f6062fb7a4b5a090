/*
 * Draws a tick bar rotated by -90 degrees so its steps run down the control's height. Each step
 * gets one long tick, two short ticks and a number label, and drawing stops once a label would
 * pass the bottom edge.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Size = System.Drawing.Size;

namespace GarsaVik.Client.LayoutControls
{
    public class VerticalTickbar : TickBar
    {
        public VerticalTickbar()
        {
        }

        protected override void OnRender(DrawingContext dc)
        {
            var transform = new RotateTransform(-90);
            var startX = Minimum;
            var drawingWidth = Maximum - Minimum;
            // Gives the pixels per step, which is the height divided by the number of steps; with
            // height 200, Minimum 0, Maximum 10 and TickFrequency 1 the result is 20.
            var tickWidth = ActualHeight / (drawingWidth / TickFrequency);
            // Each label is the absolute value of a counter that starts at -2, so the labels read
            // 2, 1, 0, 1, 2, 3 and so on.
            var currentTick = -2;
            for (var tick = Minimum; tick <= Maximum; tick += TickFrequency)
            {
                var text = Math.Abs(currentTick).ToString(CultureInfo.CurrentCulture);
                var formattedText = new FormattedText(
                    text,
                    CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface(UIConfig.UiFont),
                    10.0, Brushes.Black);
                Size textSize = System.Windows.Forms.TextRenderer.MeasureText(text, new System.Drawing.Font(UIConfig.UiFont, 10f));
                // Stops the loop before half the label's width, as measured by the WinForms text
                // renderer, would reach the bottom edge.
                if (startX + textSize.Width / 2f >= ActualHeight)
                    break;
                // Under the -90 degree rotation a point (-s, y) lands at (y, s), so the negated x
                // gives the distance down the bar and y the distance across it.
                dc.PushTransform(transform);
                // The long tick runs from 5 to 10 across the bar at the middle of the step, and
                // the two short ticks at a quarter and three quarters of the step run from 6 to 9.
                dc.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)), 1.0), new Point(-(startX + tickWidth / 2.0), 5), new Point(-(startX + tickWidth / 2.0), 10));
                dc.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)), 1.0), new Point(-(startX + tickWidth / 4.0), 6), new Point(-(startX + tickWidth / 4.0), 9));
                dc.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)), 1.0), new Point(-(startX + tickWidth / 4.0 * 3), 6), new Point(-(startX + tickWidth / 4.0 * 3), 9));
                dc.DrawText(formattedText, new Point(-(startX + textSize.Height / 4f), 1.6));
                dc.Pop();
                // startX starts at Minimum and moves by tickWidth on each step.
                startX += tickWidth;
                currentTick++;
            }
        }
    }
}
