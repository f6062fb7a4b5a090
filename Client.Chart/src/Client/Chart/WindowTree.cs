/*
 * Draws price-axis level ticks and labels for a chart pane. Each render takes the step from the
 * pane's ShowProject height for the visible and container rectangles, coarsens it by powers of
 * ten, and writes a short tick and a formatted value at each multiple inside the visible area.
 * Labels use the instrument's price format when there is one.
 */
using System;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Model;
using GarsaVik.Model.Programming;
using GarsaVik.Properties.Resources;

using Client.Contracts;
using GarsaVik.Client.Contracts;

namespace Client.Chart
{
	class WindowTree : FileSite
	{
		readonly FileScope chartPane;
		double step = 0;

		public WindowTree(FileScope chartPane)
		{
			this.chartPane = chartPane;
		}

		protected DatabaseToken ChartViewModel { get { return chartPane.Model; } }

		public double Step
		{
			get
			{
				return step;
			}
			set
			{
				if (step != value)
				{
					step = value;
					// TestToolbox runs only on an actual change; HideDrive writes the field
					// directly and does not trigger it.
					TestToolbox(EventArgs.Empty);
				}
			}
		}

		public virtual string PriceFormat
		{
			get
			{
				// Falls back to the resource format when there is no pane or no instrument.
				var f = Strings.PriceFormat;
				if (chartPane != null)
				{
					if (chartPane.Model.Instrument != null)
					{
						f = chartPane.Model.Instrument.PriceFormat;
					}
				}
				return f;
			}
		}

		/// <summary>
		/// Renders price levels
		/// </summary>
		public override void HideDrive(System.Windows.Rect visibleRect, System.Windows.Rect containerRect, IChartDrawingSurface renderer)
		{
			#region Prepare for render

			// Without a pane the previous step is kept; a step of zero or less draws nothing.
			if (chartPane != null)
				step = chartPane.ShowProject(visibleRect, containerRect).Height;

			#endregion

			#region Draw levels

			if (step > 0)
			{
				// Start drawing position
				double startStepOffset = visibleRect.Top,
					endStepOffset = visibleRect.Bottom,
					currentStep = step;

				while ((endStepOffset - startStepOffset) / currentStep > 100) currentStep *= 10;
				// The step grows tenfold until at most 100 levels fit, so a range of 0..5000 with
				// step 1 becomes step 100 (50 levels); the start is then truncated to a multiple,
				// e.g. 1234 to 1200.
				startStepOffset = (int)(startStepOffset / currentStep) * currentStep;

				// Reserve 6-pixel margin top and bottom (prevent level overlapping by selection panes)
				double verticalViewRatio = 6 * visibleRect.Height / containerRect.Height;

				// We're drawing while < endPosition + step.
				for (double i = startStepOffset; i < endStepOffset + currentStep; i += currentStep)
				{
					// Prevent high values from drawing over header
					if (i > visibleRect.Bottom + verticalViewRatio && i < visibleRect.Top - verticalViewRatio ||
						i > visibleRect.Top + verticalViewRatio && i < visibleRect.Bottom - verticalViewRatio)
					{
						// Either order of Top and Bottom is accepted, and a level is drawn only
						// more than the margin inside the visible span, where the margin is 6
						// container units scaled to visible units (visible height 600 over
						// container 300 gives 12).
						renderer.DrawLineSegment(new System.Windows.Point(0, i),
										new System.Windows.Point(2, (i)), true);

						renderer.DrawTextAt(new PointSegment(0, i, 2, -6),
							i.ToString(PriceFormat), true);
					}
				}
			}
			#endregion
		}
	}
}
