/*
 * Tick bar that draws its own horizontal scale. Each TickFrequency step from Minimum to Maximum
 * gets a label, a taller tick at the step's midpoint and short ticks at its quarter points. Labels
 * are measured with WinForms TextRenderer to offset them, and drawing stops at the first element
 * that would reach ActualWidth.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;

namespace GarsaVik.Client.LayoutControls
{
	public class HorizontalTickbar : TickBar
	{
		protected override void OnRender(DrawingContext dc)
		{
			var x = 0.0;
			var total = Maximum - Minimum;
			// Pixel width of one step: a width of 200 with a range of 0 to 10 and a frequency of 1
			// gives 20.
			var itemWidth = ActualWidth / (total / TickFrequency);
			// The label counter starts at -2 and its absolute value is printed, so labels read 2,
			// 1, 0, 1, 2 and onward.
			var i = -2;
			for (var currentValue = Minimum; currentValue <= Maximum; currentValue += TickFrequency)
			{
				var currentText = Math.Abs(i).ToString(CultureInfo.InvariantCulture);
				var formattedText = new FormattedText(
					currentText,
					CultureInfo.InvariantCulture,
					FlowDirection.LeftToRight,
					new Typeface("Verdana"),
					10,
					Brushes.Black);
				var measuredString = System.Windows.Forms.TextRenderer.MeasureText(currentText,
																																				new System.Drawing.Font("Verdana", 10));

				if (!IsEnoughSpaceToDrawSomething(x, measuredString.Width / 2f))
					return;
				dc.DrawText(formattedText, new Point(x - measuredString.Width / 4f, 1));

				if (!IsEnoughSpaceToDrawSomething(x, itemWidth / 2))
					return;
				dc.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)),1),
														new Point(x + (itemWidth / 2), 9),
														new Point(x + (itemWidth / 2), 5));

				if (!IsEnoughSpaceToDrawSomething(x, itemWidth / 4))
					return;
				dc.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)), 1),
													new Point(x + (itemWidth / 4), 7),
													new Point(x + (itemWidth / 4), 8));

				if (!IsEnoughSpaceToDrawSomething(x, itemWidth / 4 * 3))
					return;
				dc.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)), 1),
												new Point(x + (itemWidth / 4 * 3), 7),
												new Point(x + (itemWidth / 4 * 3), 8));

				x = x + itemWidth;
				i++;
			}
		}

		/// <summary>
		/// Strict test, so an element ending exactly at ActualWidth is not drawn.
		/// </summary>
		private bool IsEnoughSpaceToDrawSomething(double x, double width)
		{
			return x + width < ActualWidth;		
		}

	}
}
