/*
 * Renders one indicator into its chart pane and answers the chart's questions about it.
 * DisconnectPartition turns a horizontal range into bar indices, asks the indicator model to
 * recalculate and prepare those bars, and returns the value range to fit. HideDrive then draws
 * levels and visible series over the visible bars and records the displayed minimum and maximum on
 * the view model. Both treat Chart.InsertNode() as the bar width, so bar i sits at x = i *
 * barWidth. A MovingAverage model changes how levels are drawn and links its header to the
 * indicator it averages, while mouse input is passed on to the chart's body renderer and the
 * current tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Styles;

using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Model;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Indicators.Standard;

namespace Client.Chart
{
	/// <summary>
	/// Renderer for indicators.
	/// </summary>
	class ReferenceService : DriveInfo
	{
		#region Private fields
		private readonly IndicatorVm indicator;

		protected readonly DatabaseToken chart;
		protected readonly FileScope chartPane;
		protected readonly WindowTree axisRenderer;
		/// <summary>
		/// Aliases that return the same objects as chartPane and axisRenderer.
		/// </summary>
		protected FileScope idCache => chartPane;
		protected WindowTree dataHeader => axisRenderer;

		/// <summary>
		/// A default-style line bridges up to this many consecutive NaN values; one more breaks the
		/// line.
		/// </summary>
		const int MaxEmptyValuesInLine = 3;
		/// <summary>
		/// Point buffer shared by every default-style series draw; it is cleared before each series
		/// and whenever a line is broken.
		/// </summary>
		readonly List<Point> linePoints = new List<Point>();
		#endregion

		#region Constructors

		public ReferenceService(DatabaseToken chart, FileScope chartPane, WindowTree axisRenderer, IndicatorVm indicator)
		{
			this.chart = chart;
			this.indicator = indicator;
			this.chartPane = chartPane;
			this.axisRenderer = axisRenderer;
		}

		#endregion

		#region Public properties

		public IndicatorVm Indicator
		{
			get { return indicator; }
		}

		public override DatabaseToken Chart
		{
			get { return chart; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns the value range the indicator needs over the visible bars. A hidden indicator
		/// yields DoubleRange.versionList. When the model fixes both MinValue and MaxValue, that
		/// pair is returned unchanged.
		/// </summary>
		public override DoubleRange DisconnectPartition(DoubleRange barRange)
		{
			if (!indicator.IsShowed)
				return DoubleRange.versionList;

			// Bar indices are truncated quotients: with barWidth 10 and barRange 105..498, bars 10
			// to 49 are used.
			double barWidth = Chart.InsertNode();
			int firstBarIndex = (int)(barRange.Min / barWidth),
				lastBarIndex = (int)(barRange.Max / barWidth);

			#region Recalculate indicator values if needed

			// Recalculation runs only for a span of more than one bar on an initialized model, and
			// the same range is then prepared for access before any series is read.
			if (firstBarIndex != lastBarIndex && indicator.IndicatorModel.IsInitialized)
			{
				var range = new GarsaVik.Model.Client.MarketData.IndexRange(firstBarIndex, lastBarIndex);
				indicator.IndicatorModel.Recalculate(range);
				indicator.IndicatorModel.PrepareForAccess(range);
			}

			// With both bounds fixed, series values are not read at all.
			if (!double.IsNaN(indicator.IndicatorModel.Info.MinValue) && 
				!double.IsNaN(indicator.IndicatorModel.Info.MaxValue))
				return new DoubleRange(indicator.IndicatorModel.Info.MinValue, indicator.IndicatorModel.Info.MaxValue);

			#endregion

			DoubleRange visibleValueRange = new DoubleRange();
			
			// When ShowResource is set, no series values are read and only the fixed bounds below
			// contribute.
			if (!barRange.ShowResource)
			{
				foreach (var serie in indicator.IndicatorModel.VisibleSeries.ToList())
				{
					// Each series is clipped to its own Range, so indices outside it are never
					// read; if the clip leaves firstIndex above lastIndex the loop does nothing.
					int firstIndex = Math.Max(serie.Range.From, firstBarIndex),
						lastIndex = Math.Min(serie.Range.To, lastBarIndex);

					for (int i = firstIndex; i <= lastIndex; i++)
					{
						double v = serie[i];
						if (!double.IsNaN(v)) visibleValueRange.ResolveAddin(v);
					}
				}
			}

			// A single fixed bound widens the measured range, so MinValue 0 with values 20..80
			// gives 0..80.
			if (!double.IsNaN(indicator.IndicatorModel.Info.MinValue)) visibleValueRange.ResolveAddin(indicator.IndicatorModel.Info.MinValue);
			if (!double.IsNaN(indicator.IndicatorModel.Info.MaxValue)) visibleValueRange.ResolveAddin(indicator.IndicatorModel.Info.MaxValue);

			return visibleValueRange;
		}

		private void UpdateMovingAverageHeader(MovingAverage movingAverage)
		{
			// The header is updated only when a chart indicator whose model is the moving average's
			// DataIndicator exists.
			var contentViewModel = chart.Indicators.FirstOrDefault(header => header.IndicatorModel == movingAverage.DataIndicator);
			if (contentViewModel == null) return;

			// The link goes to the first render section matched by IsIndicatorSection, and nothing
			// happens if none matches.
			ChartRenderSection priceStream = Chart.RenderSections.FirstOrDefault(IsIndicatorSection);
			if (priceStream != null) priceStream.SplitAddin(indicator.IndicatorModel, 
				new IndicatorsLinkedEventArgs(contentViewModel.Header, indicator.Header));
		}

		/// <summary>
		/// Rendering
		/// </summary>
		public override void HideDrive(Rect visibleRect, Rect containerRect, IChartDrawingSurface renderer)
		{
			if (!indicator.IsShowed)
				return;

			#region Draw levels
			
			var barWidth = Chart.InsertNode();

			var drawMAPrice = false;

			// For a MovingAverage the header link is refreshed on every draw, and its levels are
			// later drawn as offset copies of the line instead of horizontal lines.
			var ma = indicator.IndicatorModel as MovingAverage;

			if(ma != null)
			{
				drawMAPrice = true;
			}

			if (drawMAPrice)
				UpdateMovingAverageHeader(ma);

			#endregion

			if (indicator.Model.Levels.Count > 0 && !drawMAPrice)
			{
				// Levels of other models are horizontal lines spanning infinite x at the level
				// value, with the name written beside the line when present.
				renderer.SetDrawingTools(Chart.Style.DayLineStyle, false);

				foreach (var level in indicator.IndicatorModel.Levels)
				{
					renderer.DrawLineSegment(new Point(double.NegativeInfinity, level.Value), new Point(double.PositiveInfinity, level.Value), true);
					if (!string.IsNullOrEmpty(level.Name))
					{
						renderer.SetDrawingTools(Chart.Style.HeaderStyle, false);
						renderer.DrawTextAt(new PointSegment(double.NegativeInfinity, level.Value, 2, -14), level.Name, true);
					}
				}
			}

			// Draw series

			#region Draw series
			
			indicator.MaxDisplayedValue = double.NaN;
			indicator.MinDisplayedValue = double.NaN;

			// Start at opposite extremes so the first value seen replaces both.
			var visibleMaxValue = double.MinValue;
			var visibleMinValue = double.MaxValue;

			foreach (var serie in indicator.IndicatorModel.VisibleSeries.ToList())
			{
				var range = serie.Range;
				if (range.IsEmpty) continue;

				// The visible x range is converted to bar indices and intersected with the series
				// range.
				int firstIndex = Math.Max((int)(visibleRect.Left / barWidth), serie.Range.From),
					lastIndex = Math.Min((int)(visibleRect.Right / barWidth), serie.Range.To);

				var properties = serie.Properties;
				switch (properties.Style)
				{
					#region Line

					case SeriesStyle.Line:
					{

						renderer.SetDrawingTools(new LineStyle
						{
							Color = global::Model.Client.MediaColorConversions.FreeComponent(properties.Color, indicator.Opacity),
							Width = properties.Width,
							DashStyle = properties.DashStyle
						}, true);
						// Each non-NaN value is drawn as a vertical segment from 0 to v at its
						// bar's x.
						for (int i = firstIndex; i <= lastIndex; i++)
						{
							double v = serie[i];
							if (double.IsNaN(v)) continue;

							visibleMaxValue = Math.Max(visibleMaxValue, v);
							visibleMinValue = Math.Min(visibleMinValue, v);

							renderer.DrawLineSegment(new Point(i * barWidth, 0), new Point(i * barWidth, v), true);
						}
					}
						break;

					#endregion

					#region Histogram

					case SeriesStyle.Histogram:
					{
						
						var eraser = new FillStyle
						{
							Color = global::Model.Client.MediaColorConversions.FreeComponent(properties.Color, indicator.Opacity)
						};

						renderer.SetDrawingTools(eraser, true);

						renderer.SetDrawingTools(new FillStyle
						{
							Color = global::Model.Client.MediaColorConversions.FreeComponent(properties.Color, indicator.Opacity)
						}, true);

						// Only positive values are drawn, each as a rectangle centred on (k *
						// barWidth, v) reaching twice the series width on each side; histogram
						// values do not update the displayed minimum and maximum.
						for (int k = firstIndex; k <= lastIndex; k++)
						{
							int halfWidth = properties.Width * 2;
							double v = serie[k];
							if (double.IsNaN(v) || v <= 0) continue;

							renderer.DrawRect(
								new PointSegment(k * barWidth, v, -halfWidth, -halfWidth),
								new PointSegment(k * barWidth, v, halfWidth, halfWidth),
								true
							);
						}
					}
						break;
					#endregion

					#region default LinesTemplate

					default:
					{
						// Draw line / line with holes
						renderer.SetDrawingTools(new LineStyle
						{
							Color = global::Model.Client.MediaColorConversions.FreeComponent(properties.Color, indicator.Opacity),
							Width = properties.Width,
							DashStyle = properties.DashStyle
						}, true);

						linePoints.Clear();
						int emptyValues = 0;
						// Example: values 1, 2, NaN, NaN, NaN, 3 give one polyline through 1, 2
						// and 3; with a fourth NaN the 1-2 run is drawn at that NaN and 3 starts a
						// new run, which alone is too short to draw.
						for (int i = firstIndex; i <= lastIndex; i++)
						{
							double v = serie[i];
							if (!double.IsNaN(v))
							{
								visibleMaxValue = Math.Max(visibleMaxValue, v);
								visibleMinValue = Math.Min(visibleMinValue, v);

								linePoints.Add(new Point(i * barWidth, v));
								emptyValues = 0;
							}
							else
							{
								emptyValues++;
								if (emptyValues > MaxEmptyValuesInLine)
								{
									if (linePoints.Count > 1) renderer.DrawPolyline(linePoints.ToArray(), true);
									linePoints.Clear();
									emptyValues = 0;
								}
							}
						}

						if (linePoints.Count > 1) renderer.DrawPolyline(linePoints.ToArray(), true);

						// Moving-average levels shift every point left in linePoints, the last
						// unbroken run, by the level value, so level 5 turns y 100 into 105; runs
						// drawn earlier are not repeated.
						if (indicator.Model.Levels.Count > 0)
						{
							if (drawMAPrice)
							{
								renderer.SetDrawingTools(Chart.Style.DayLineStyle, false);
								foreach (var level in indicator.IndicatorModel.Levels)
								{
									var points = new Point[linePoints.Count];
									for (int i = 0; i < linePoints.Count; i++)
									{
										points[i] = new Point(linePoints[i].X, linePoints[i].Y + level.Value);
									}
									if (points.Length > 1) renderer.DrawPolyline(points, true);
								}
							}
						}
					}
						break;

					#endregion
				}
			}

			#endregion

			// If no Line or default series had a non-NaN visible value, these end as
			// double.MinValue and double.MaxValue.
			indicator.MaxDisplayedValue = visibleMaxValue;
			indicator.MinDisplayedValue = visibleMinValue;
		}


		/// <summary>
		/// Passes mouse input to the body renderer and the current tool
		/// </summary>
		/// <param name="view"></param>
		/// <param name="mouseArgs"></param>
		/// <returns></returns>
		public override bool ConnectTemplate(PathProvider view, ChartMouseEvent mouseArgs) {
            bool returnVal = base.ConnectTemplate(view, mouseArgs);
            // The body renderer is cast through object to ClientSite and given the mouse x
            // position.
            ClientSite indicatorRenderer = (ClientSite) (object) Chart.Rates.BodyRenderer;
            
            indicatorRenderer.QuotePane(mouseArgs.ShowResource.X);

            ContextList tool;
            // When the current tool is a ContextList, its indicator body renderer also gets the
            // event, and the method returns true whatever either call returned.
            if (Chart.CurrentTool is ContextList) {
                tool = (Chart.CurrentTool as ContextList);

                bool returnValTool = tool.IndicatorBodyRenderer.ConnectTemplate(view, mouseArgs);
                return true;
            }

            return returnVal;
        }

		internal void CloseIcon()
		{
			// Calls TestToolbox with empty arguments, as the WindowTree Step setter does on a
			// change.
			TestToolbox(EventArgs.Empty);
		}
		#endregion

		#region Tools

		bool IsIndicatorSection(ChartRenderSection section)
		{
			// A section matches when NodeEditor.FreeDatabase accepts its Id against the indicator
			// model's SectionId.
			return NodeEditor.FreeDatabase(section.Id, indicator.IndicatorModel.SectionId);
		}

		#endregion
	}
}
