/*
 * Draws each shown, initialized indicator's visible series onto a chart drawing surface, picking a
 * drawing routine by series style. HideDrive turns the clipping bounds into an index window, has
 * the indicator model recalculate and prepare that window, and then walks the visible series.
 * Lines go to RemoveStore, chart lines to CleanView, paired Fill series to AllocateTemplate and a
 * full set of four band series to BatchBuildContext, while bars and clouds are drawn inline. Fill
 * and band series are held in locals across the series loop, so their order in VisibleSeries
 * decides which ones are paired.
 */
namespace Client.Chart
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Client.Contracts;
	using GarsaVik.Client.Contracts.Chart.Styles;
	using GarsaVik.Client.ViewModel;
	using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
	using GarsaVik.Model.Client.Chart;
	using GarsaVik.Model.Client.MarketData;
	using GarsaVik.Model.Programming;
	using GarsaVik.Model.Programming.Indicators;
	using GarsaVik.Model.Programming.Indicators.Standard;
	using Model.Client;

	/// <summary>
	/// Indicator renderer.
	/// </summary>
	internal sealed class NetworkList : PackageSettings
	{
		// ---------------------------------------------------------------
		private const int DrawBatch = 3;

		/// <summary>
		/// Reused by RemoveStore on every call to collect polyline points, and cleared at the start
		/// of each call.
		/// </summary>
		private readonly List<System.Windows.Point> pointsBuffer;
		/// <summary>
		/// Supplies the indicators to draw, the pixel width of one index step, and the chart period
		/// and instrument used for X coordinates and price text.
		/// </summary>
		private readonly StoreToken chart;
		/// <summary>
		/// Offset applied to the pivot price label, moving it left of and above its anchor point.
		/// </summary>
		private readonly System.Windows.Point labelOffset;
		/// <summary>
		/// Text styles for Bars series, keyed by series width; only keys 1 to 6 exist, so a Bars
		/// series with any other width makes the dictionary lookup throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<int, TextStyle> textStyles;


		// ---------------------------------------------------------------
		public NetworkList(StoreToken chart)
		{
			pointsBuffer = new List<System.Windows.Point>();
			labelOffset = new System.Windows.Point(-60, -12);

			// We configure different settings for different line widths.
			var styles = new Dictionary<int, TextStyle>();
			// Widths 1 to 5 map to font sizes 12 to 20 in steps of 2, and width 6 maps to 24;
			// every style is Verdana, right-aligned and vertically centered.
			styles.Add(1, new TextStyle { FontSize = 12, FontFamily = new System.Windows.Media.FontFamily("Verdana"), AligmentHorizontal = HorizontalAlignment.Right,
				AligmentVertical = VerticalAlignment.Middle });
			styles.Add(2, new TextStyle { FontSize = 14, FontFamily = new System.Windows.Media.FontFamily("Verdana"), AligmentHorizontal = HorizontalAlignment.Right,
				AligmentVertical = VerticalAlignment.Middle });
			styles.Add(3, new TextStyle { FontSize = 16, FontFamily = new System.Windows.Media.FontFamily("Verdana"), AligmentHorizontal = HorizontalAlignment.Right,
				AligmentVertical = VerticalAlignment.Middle });
			styles.Add(4,new TextStyle {FontSize = 18,FontFamily = new System.Windows.Media.FontFamily("Verdana"),AligmentHorizontal = HorizontalAlignment.Right,
				AligmentVertical = VerticalAlignment.Middle });
			styles.Add(5,new TextStyle {FontSize = 20,FontFamily = new System.Windows.Media.FontFamily("Verdana"),AligmentHorizontal = HorizontalAlignment.Right,
				AligmentVertical = VerticalAlignment.Middle });
			styles.Add(6,new TextStyle {FontSize = 24,FontFamily = new System.Windows.Media.FontFamily("Verdana"),AligmentHorizontal = HorizontalAlignment.Right,
				AligmentVertical = VerticalAlignment.Middle });
			textStyles = styles;
			this.chart = chart;
		} // NetworkList()


		// ---------------------------------------------------------------
		/// <summary>
		/// Returns an index's X coordinate.
		/// </summary>
		private double CloseOutline(int index)
		{
			// Converts through time: the chart period turns the index into a date, and the scale
			// converter maps that date to X for the period type.
			return ChartScaleConverter.PublishProject(TimeConverter.IndexToDateTime(index, chart.Chart.Period),
				chart.Chart.Period.Type);
		} // CloseOutline


		// ---------------------------------------------------------------
		/// <summary> 
		/// Renders indicator series. 
		/// </summary>
		public override void HideDrive(System.Windows.Rect clippingBounds, System.Windows.Rect rect, IChartDrawingSurface context)
		{
			// Pixel width of one index step; indices are found by dividing pixel X by it, and X is
			// found as index times it.
			var horizontalStepPixels = chart.FreePackage();
			foreach (var indicatorVm in chart.Indicators)
			{
				// We're not visible.
				if (!NodeEditor.FreeDatabase(indicatorVm.IndicatorModel.SectionId, Guid.Empty)) { continue; }
				// Besides the section check above, an indicator is drawn only if it is shown and
				// its model is initialized.
				if (!indicatorVm.IsShowed) { continue; }
				if (!indicatorVm.IndicatorModel.IsInitialized) { continue; }

				// These locals persist across one indicator's series loop and start empty for each
				// indicator: the first Fill series waits for a partner, and the four band styles
				// wait until all have been seen.
				IIndicatorSeries fillSeries = null;
				IIndicatorSeries lowAboveHighSeries = null;
				IIndicatorSeries highAboveLowSeries = null;
				IIndicatorSeries lowFillSeries = null;
				IIndicatorSeries highFillSeries = null;

				// Truncating division gives the window; for example, a clip from 250 to 1010
				// pixels with a 10 pixel step gives indices 25 to 101.
				int leftIndex = (int)(clippingBounds.Left / horizontalStepPixels);
				int rightIndex = (int) (clippingBounds.Right / horizontalStepPixels);

				var indexRange = new IndexRange(leftIndex, rightIndex);
				// The model is recalculated for the window before access is prepared for the same
				// range, and series values are read only after both.
				indicatorVm.IndicatorModel.Recalculate(indexRange);
				indicatorVm.IndicatorModel.PrepareForAccess(indexRange);

				// Materialized once so the series loop walks a fixed list.
				var visibleSeries = indicatorVm.IndicatorModel.VisibleSeries.ToList();
				foreach (var series in visibleSeries)
				{
					IndexRange seriesRange = series.Range;
					if (seriesRange.IsEmpty) { continue; }

					SeriesProperties properties = series.Properties;
					// Clamping to the series range keeps reads inside the data; when the window
					// and the range do not overlap, left ends up greater than right and the index
					// loops below do not run.
					int leftSeriesIndex = Math.Max(leftIndex, series.Range.From);
					int rightSeriesIndex = Math.Min(rightIndex, series.Range.To);

					// Render.
					switch (properties.Style)
					{
							// Line.
						case SeriesStyle.Line:

							context.SetDrawingTools(new LineStyle
							{
								Color = MediaColorConversions.FreeComponent(properties.Color, indicatorVm.Opacity),
								Width = properties.Width,
								DashStyle = properties.DashStyle
							}, true);

							RemoveStore(series, context, leftSeriesIndex, rightSeriesIndex, horizontalStepPixels, indicatorVm.Opacity);
							break;

							// Fill.
						case SeriesStyle.Fill:
							// The first Fill series is kept as the partner, and each later Fill
							// series is drawn against it until a Bars or Cloud series clears it.
							if (fillSeries == null)
							{
								fillSeries = series;
							}
							else
							{
								AllocateTemplate(series, fillSeries, context, leftSeriesIndex,
									rightSeriesIndex, horizontalStepPixels, indicatorVm.Opacity);
							} // if - else
							break;

							// Bars.
						case SeriesStyle.Bars:
							context.SetDrawingTools(new FillStyle { Color = MediaColorConversions.FreeComponent(properties.Color, indicatorVm.Opacity) }, true);

							for (int i = leftSeriesIndex; i <= rightSeriesIndex; i++)
							{
								// Sets the style chosen by series width for each index; the style
								// is reset after each label.
								context.SetDrawingTools(textStyles[properties.Width], true);

								double value = series[i];

								// Only data with a positive value.
								if (!double.IsNaN(value) && value > 0)
								{
									// Draws the series character at the index X and the series
									// value, shifted by the series pixel shift; zero, negative and
									// NaN values get no mark.
									context.DrawTextAt(new PointSegment(i * horizontalStepPixels, value, 0, properties.PixelShift),
													   properties.Char, true);
								} // if

								context.InitTextStyle();
							} // for

							fillSeries = null;
							break;

							// Chart lines.
						case SeriesStyle.ChartLine:
							// When the series range misses the window, the window's own bounds are
							// restored so the pivot lookup and CleanView start from the visible
							// indices.
							if (leftSeriesIndex > rightSeriesIndex)
							{
								leftSeriesIndex = leftIndex;
								rightSeriesIndex = rightIndex;
							} // if

							// Pivot indicators also get a price label, formatted with the
							// instrument price format and moved by the label offset. It is placed
							// at the X of the index just before the series range end and at the
							// value of the right index.
							if (indicatorVm.IndicatorModel is Pivot)
							{
								if (!double.IsNaN(series[rightSeriesIndex]))
								{
									context.SetDrawingTools(context.FgFillStyle, true);
									context.DrawTextAt(new PointSegment(new System.Windows.Point((series.Range.To - 1) * horizontalStepPixels, series[rightSeriesIndex]), labelOffset),
												   string.Format(":Loc", properties.Name, series[rightSeriesIndex].ToString(chart.Chart.Instrument.PriceFormat)), true);
								} // if
							} // if

							CleanView(series, context, leftSeriesIndex, rightSeriesIndex, horizontalStepPixels, indicatorVm.Opacity);
							break;

							// Cloud.
						case SeriesStyle.Cloud:
							context.SetDrawingTools(new FillStyle { Color = MediaColorConversions.FreeComponent(properties.Color, indicatorVm.Opacity) }, true);
							context.SetDrawingTools(new FillStyle { Color = MediaColorConversions.FreeComponent(properties.Color, indicatorVm.Opacity) }, true);

							for (int i = leftSeriesIndex; i <= rightSeriesIndex; i++)
							{
								// Each positive value gets a square whose side is four times the
								// series width, centered on the value; for example, width 3 gives
								// offsets of plus or minus 6 pixels, a 12 pixel square.
								int halfWidthPixels = properties.Width * 2;
								double value = series[i];

								if (double.IsNaN(value) || value <= 0) { continue; }

								context.DrawRect(new PointSegment(i * horizontalStepPixels, value, -halfWidthPixels, -halfWidthPixels),
												   new PointSegment(i * horizontalStepPixels, value, halfWidthPixels, halfWidthPixels), true);
							} // for

							fillSeries = null;
							break;

							// Bands.
						case SeriesStyle.UpperBand:
						case SeriesStyle.LowerBand:
						case SeriesStyle.LowAboveHigh:
						case SeriesStyle.HighAboveLow:

							// Each band style fills its own slot, and a later series of the same
							// style replaces the earlier one.
							switch (properties.Style)
							{
								case SeriesStyle.UpperBand:
									highFillSeries = series;
									break;

								case SeriesStyle.LowerBand:
									lowFillSeries = series;
									break;

								case SeriesStyle.LowAboveHigh:
									lowAboveHighSeries = series;
									break;

								case SeriesStyle.HighAboveLow:
									highAboveLowSeries = series;
									break;
							} // switch


							// Drawing waits until all four slots are filled, in whatever order
							// they appear in the series list, and then clears them so the next set
							// starts empty.
							if (!(highAboveLowSeries == null ||
								lowAboveHighSeries == null ||
								lowFillSeries == null ||
								highFillSeries == null))
							{
								// Converts the step into screen pixels by the ratio of rect width
								// to clip width; for example, a 500 pixel rect over a 1000 pixel
								// clip with a 10 pixel step gives 5 pixels per index. The index
								// window passed is the one clamped for the series that completed
								// the set.
								double pixelsPerInterval = rect.Width / clippingBounds.Width * horizontalStepPixels;
								BatchBuildContext(highAboveLowSeries, lowAboveHighSeries, highFillSeries, lowFillSeries,
										 context, leftSeriesIndex, rightSeriesIndex,
										 pixelsPerInterval, indicatorVm.Opacity);

								lowAboveHighSeries = null;
								highAboveLowSeries = null;
								lowFillSeries = null;
								highFillSeries = null;
							} // if
							break;
					} // switch
				}
			} // foreach
		}


		// ---------------------------------------------------------------
		/// <summary> 
		/// Creates cloud like line or bands. 
		/// </summary>
		/// <param name="highAboveLowSeries">Series to be plotted.</param>
		/// <param name="lowAboveHighSeries">Series to be plotted.</param>
		/// <param name="highFillSeries">Upper end of the vertical line.</param>
		/// <param name="lowFillSeries">Lower end of the vertical line.</param>
		/// <param name="context">Drawing context to be plotting into.</param>
		/// <param name="leftIndex">Left index.</param>
		/// <param name="rightIndex">Right index.</param>
		/// <param name="pixelsPerInterval">The number of pixels which corresponds to one index.</param>
		/// <param name="opacity">The series opacity.</param>
		private void BatchBuildContext(IIndicatorSeries highAboveLowSeries, IIndicatorSeries lowAboveHighSeries,
			IIndicatorSeries highFillSeries, IIndicatorSeries lowFillSeries, IChartDrawingSurface context, int leftIndex, int rightIndex,
			double pixelsPerInterval, double opacity)
		{
			// Tracks which series' properties the surface is set to, so line and fill styles are
			// replaced only when the body switches between the two series' colors.
			SeriesProperties properties = null;
			// Body half width is 35 percent of the interval, cut by one when the body would fill
			// the interval. For example, 10 pixels gives 3 (a body 7 wide), and 3 pixels gives 1
			// and then 0; a zero half width draws only the vertical line.
			int halfWidth = (int)(pixelsPerInterval * 0.35);

			if (halfWidth * 2 + 1 >= pixelsPerInterval)
				halfWidth--;

			for (int i = leftIndex; i <= rightIndex; i++)
			{
				double value1 = highAboveLowSeries[i];
				double value2 = lowAboveHighSeries[i];
				double value3 = highFillSeries[i];
				double value4 = lowFillSeries[i];

				// An index with NaN in any of the four series is skipped entirely.
				if (double.IsNaN(value1) || double.IsNaN(value2) || double.IsNaN(value3) || double.IsNaN(value4))
					continue;

				// When the high-above-low value is greater, the low-above-high series colors are
				// used, and otherwise the high-above-low colors, including on a tie.
				if (value1 > value2)
				{
					if (!ReferenceEquals(properties, lowAboveHighSeries.Properties))
					{
						properties = lowAboveHighSeries.Properties;

						context.SetDrawingTools(new LineStyle
						{
							Color = MediaColorConversions.FreeComponent(lowAboveHighSeries.Properties.Color, opacity),
							Width = lowAboveHighSeries.Properties.Width,
							DashStyle = lowAboveHighSeries.Properties.DashStyle
						}, true);

						context.SetDrawingTools(new FillStyle
						{
							Color = MediaColorConversions.FreeComponent(lowAboveHighSeries.Properties.Color, opacity),
						}, true);
					} // if
				}

				else if (!ReferenceEquals(properties, highAboveLowSeries.Properties))
				{
					properties = highAboveLowSeries.Properties;

					context.SetDrawingTools(new LineStyle
					{
						Color = MediaColorConversions.FreeComponent(highAboveLowSeries.Properties.Color, opacity),
						Width = highAboveLowSeries.Properties.Width,
						DashStyle = highAboveLowSeries.Properties.DashStyle
					}, true);

					context.SetDrawingTools(new FillStyle
					{
						Color = MediaColorConversions.FreeComponent(highAboveLowSeries.Properties.Color, opacity),
					}, true);

				} // if - else


				// X comes from the time-based conversion rather than from index times step as in
				// the other routines.
				double x = CloseOutline(i);
				// The vertical line spans the two fill series values; the ellipse then spans the
				// other two series, from the lower value to the higher.
				context.DrawLineSegment(new System.Windows.Point(x, value3),
				                   new System.Windows.Point(x, value4), true);

				if (halfWidth > 0)
				{
					if (value1 > value2)
					{
						context.DrawEllipseShape(new PointSegment(x, value2, -halfWidth, 0),
										new PointSegment(x, value1, halfWidth, 0), true);
					}
					else
					{
						context.DrawEllipseShape(new PointSegment(x, value1, -halfWidth, 0),
										new PointSegment(x, value2, halfWidth, 0), true);
					} // if - else
				} // if
			} // for
		} // BatchBuildContext()


		// ---------------------------------------------------------------
		/// <summary> 
		/// Fills the area between two series. 
		/// </summary>
		/// <param name="series">Series values.</param>
		/// <param name="fillSeries">Series values.</param>
		/// <param name="context">Drawing context to be plotting into.</param>
		/// <param name="leftIndex">Left index.</param>
		/// <param name="rightIndex">Right index.</param>
		/// <param name="horizontalStepPixels">The number of pixels which corresponds to one index.</param>
		/// <param name="opacity">The opacity of the fill.</param>
		private void AllocateTemplate(IIndicatorSeries series, IIndicatorSeries fillSeries, IChartDrawingSurface context, int leftIndex,
			int rightIndex, double horizontalStepPixels, double opacity) 
		{
			// Stops one before the right index, because each step also reads the next index.
			for (int i = leftIndex; i < rightIndex; i++)
			{
				double value1 = series[i];
				double value2 = fillSeries[i];

				// Only indices where both values are positive and not NaN are drawn; the vertical
				// segment takes the style of the higher series, or the fill series on a tie.
				if (!(value1 <= 0 || double.IsNaN(value1)) && !(value2 <= 0 || double.IsNaN(value2)))
				{
					SeriesProperties properties = value1 > value2 ? series.Properties : fillSeries.Properties;

					context.SetDrawingTools(new LineStyle
					{
						Color = MediaColorConversions.FreeComponent(properties.Color, opacity),
						Width = properties.Width,
						DashStyle = properties.DashStyle
					}, true);

					context.DrawLineSegment(new System.Windows.Point(i * horizontalStepPixels, value1),
					                      new System.Windows.Point(i * horizontalStepPixels, value2), true);

					// The connecting segments to the next index are drawn only when both next
					// values are valid too, so a gap breaks both outlines.
					double nextValue1 = series[i + 1];
					double nextValue2 = fillSeries[i + 1];
					if (!(nextValue1 <= 0 || double.IsNaN(nextValue1)) && !(nextValue2 <= 0 || double.IsNaN(nextValue2)))
					{
						context.DrawLineSegment(new System.Windows.Point(i * horizontalStepPixels, value1),
						                      new System.Windows.Point((i + 1) * horizontalStepPixels, nextValue1), true);
						context.DrawLineSegment(new System.Windows.Point(i * horizontalStepPixels, value2),
						                      new System.Windows.Point((i + 1) * horizontalStepPixels, nextValue2), true);
					} // if
				} // if
			} // for
		} // AllocateTemplate()


		// ---------------------------------------------------------------
		/// <summary>
		/// Renders a line.
		/// </summary>
		/// <param name="series">Series to be plotted.</param>
		/// <param name="context">Drawing context to be plotting into.</param>
		/// <param name="leftIndex">Left index.</param>
		/// <param name="rightIndex">Right index.</param>
		/// <param name="horizontalStepPixels">The number of pixels which corresponds to one index.</param>
		/// <param name="opacity">Opacity of the render.</param>
		private void RemoveStore(IIndicatorSeries series, IChartDrawingSurface context, int leftIndex, int rightIndex,
			double horizontalStepPixels, double opacity)
		{
			SeriesProperties properties = series.Properties;
			context.SetDrawingTools(new LineStyle
			{
				Color = MediaColorConversions.FreeComponent(properties.Color, opacity),
				Width = properties.Width,
				DashStyle = properties.DashStyle,
			}, true);

			pointsBuffer.Clear();

			var pointsCount = 0;

			for (int i = leftIndex; i <= rightIndex; i++)
			{
				double y = series[i];
				// Consecutive NaN values are counted, and a gap of up to DrawBatch values is
				// bridged by joining the points on either side. On the fourth NaN in a row, the
				// points so far are drawn and collection restarts. For example, values at 1 and 2,
				// NaN at 3 to 5 and a value at 6 give one polyline through 1, 2 and 6, while NaN
				// at 3 to 6 ends the polyline at 2.
				if (double.IsNaN(y))
				{
					if (++pointsCount > DrawBatch)
					{
						// A polyline needs at least two points, so a lone point is dropped.
						if (pointsBuffer.Count > 1)
							context.DrawPolyline(pointsBuffer.ToArray(), true);

						pointsBuffer.Clear();
						pointsCount = 0;
					} // if
				} // if

				else
				{
					pointsBuffer.Add(new System.Windows.Point(i * horizontalStepPixels, y));
					pointsCount = 0;
				} // if - else
			} // for

			// Draws whatever remains after the last gap.
			if (pointsBuffer.Count > 1)
				context.DrawPolyline(pointsBuffer.ToArray(), true);
		} // RemoveStore()


		// ---------------------------------------------------------------
		private void CleanView(IIndicatorSeries series, IChartDrawingSurface context, int leftIndex, int rightIndex,
			double horizontalStepPixels, double opacity)
		{
			context.SetDrawingTools(new LineStyle
			{
				Color = MediaColorConversions.FreeComponent(series.Properties.Color, opacity),
				Width = series.Properties.Width,
				DashStyle = series.Properties.DashStyle,
			}, true);

			// The default point at the origin marks that there is no previous point yet; a real
			// point never equals it, because only positive values are used.
			System.Windows.Point prevPoint = new System.Windows.Point();

			// Scans backward from just left of the window to the series start for the nearest
			// positive value, so the first visible point connects to a point off the left edge.
			for (int i = leftIndex - 1; i >= series.Range.From; i--)
			{
				double value = series[i];
				if (!(double.IsNaN(value) || value <= 0))
				{
					prevPoint = new System.Windows.Point(i * horizontalStepPixels, value);
					break;
				} // if
			} // for

			// Walks forward past the window to the series end, skipping zero, negative and NaN
			// values, and returns after the first point at or beyond the right index, so the last
			// segment reaches off the right edge.
			for (int i = leftIndex; i <= series.Range.To; i++)
			{
				double y = series[i];
				if (double.IsNaN(y) || y <= 0)
					continue;

				var currentPoint = new System.Windows.Point(i * horizontalStepPixels, y);
				if (prevPoint != new System.Windows.Point())
					context.DrawLineSegment(prevPoint, currentPoint, true);
				prevPoint = currentPoint;
				if (i >= rightIndex)
				{
					return;
				} // if
			} // for
		} // CleanView()
	}
} // Client.Chart
