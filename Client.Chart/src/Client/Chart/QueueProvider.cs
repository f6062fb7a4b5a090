/*
 * Draws the labels on an indicator section's Y axis: the base axis, the level values of every
 * shown indicator in this section, the upper and lower scale values of its own indicator, and then
 * the axis parts of drawing tools and deployment sets. Levels of the renderer's own indicator are
 * written at their own value, while levels of other indicators in the section are mapped from
 * their display range into this indicator's range. Section must be assigned before drawing,
 * because the visibility filter reads its Id.
 */
namespace Client.Chart
{
	using System.Collections.Generic;
	using System.Linq;
	using GarsaVik.Client.Contracts.Chart.Styles;
	using GarsaVik.Client.ViewModel;
	using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
	using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
	using GarsaVik.Model.Client.MarketData;
	using GarsaVik.Model.Programming.Indicators;
	using GarsaVik.Model.Programming.Indicators.Standard;
	using Client.Contracts;
	using LayoutCore = GarsaVik.Client.LayoutControls;
	using System.Windows.Media;
	using System.Windows;
	using System;

	/// <summary>
	/// Indicator renderer.
	/// </summary>
	internal sealed class QueueProvider : WindowTree
	{
		// ---------------------------------------------------------------
		private readonly IndicatorVm indicator;
		/// <summary>
		/// Supplies the indicator list, the chart items and the color scheme.
		/// </summary>
		private readonly DatabaseToken chart;
		/// <summary>
		/// Cached format string made of F followed by the precision, such as F2 for precision 2;
		/// the PriceFormat getter keeps it in step with precision.
		/// </summary>
		private string priceFormat;
		private int precision;
		private readonly System.Windows.Media.Color darkSchemeColor = (System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFFFF");
		private readonly System.Windows.Media.Color lightSchemeColor = (System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000");
		/// <summary>
		/// Fill for the scale value labels, set once in the constructor from the chart color
		/// scheme: the dark-scheme color for the dark scheme, and the light-scheme color otherwise.
		/// </summary>
		private readonly FillStyle scaleFillStyle = new FillStyle();


		// ---------------------------------------------------------------
		public QueueProvider(DatabaseToken chart, FileScope drawingContext,
			IndicatorVm indicator) : base(drawingContext)
		{
			this.chart = chart;
			this.indicator = indicator;
			priceFormat = string.Format("F{0}", this.indicator.IndicatorModel.Info.Precision);
			precision = this.indicator.IndicatorModel.Info.Precision;
			scaleFillStyle.Color = chart.Style.ColorSchemeName == LayoutCore.Tools.Theme.ThemeManager.ColorSchemeName.Dark ? darkSchemeColor : lightSchemeColor;
		} // QueueProvider()


		// ---------------------------------------------------------------
		public ChartRenderSection Section
		{ get; set; }


		// ---------------------------------------------------------------
		public override string PriceFormat
		{
			get
			{
				// Rebuilds the cached format only when the model precision has changed since the
				// last read.
				if (precision != indicator.IndicatorModel.Info.Precision)
				{
					precision = indicator.IndicatorModel.Info.Precision;
					priceFormat = string.Format("F{0}", indicator.IndicatorModel.Info.Precision);
				} // if

				return priceFormat;
			} // get
		} // PriceFormat


		// ---------------------------------------------------------------
		public int IndicatorPriceScale
		{
			get
			{
				return indicator.IndicatorModel.Info.Precision;
			} // get
		} // IndicatorPriceScale


		#region Arrangement

		// ---------------------------------------------------------------
		public override void HideDrive(Rect clippingBounds, Rect rect, IChartDrawingSurface context)
		{
			// Materialized so the emptiness check and the loop use the same set; nothing, not even
			// the base axis, is drawn when no indicator in this section is shown.
			var visibleIndicators = chart.Indicators.Where(SearchActivity).ToArray();

			// We're not visible.
			if (visibleIndicators.Length == 0)
				return;

			base.HideDrive(clippingBounds, rect, context);

			foreach (var visibleIndicator in visibleIndicators)
			{
				// This indicator doesn't have levels.
				if (visibleIndicator.Model.Levels.Count <= 0)
					continue;

				// Each indicator's levels are formatted with that indicator's own precision, not
				// the renderer's.
				var levelFormat = string.Format("F{0}", visibleIndicator.IndicatorModel.Info.Precision);

				// Levels.
				if (ReferenceEquals(visibleIndicator, indicator))
				{
					foreach (IndicatorLevel indicatorLevel in visibleIndicator.IndicatorModel.Levels)
						context.DrawTextAt(new PointSegment(0, indicatorLevel.Value, 2, -6), indicatorLevel.Value.ToString(levelFormat), true);

					// Expects a non-empty Scale to hold the upper scale at position 0 and the
					// lower scale at position 1; each value is drawn only when its scaling is
					// enabled.
					if (visibleIndicator.Scale.Count > 0)
					{
						context.SetDrawingTools(scaleFillStyle, true);
						var upperScale = (ScaleParameter)visibleIndicator.Scale[0];

						if (upperScale.IsScalingEnabled)
						{
							double upperValue = Convert.ToDouble(upperScale.ScaleValue);
							context.DrawTextAt(new PointSegment(0, upperValue, 2, 0), upperValue.ToString(levelFormat), true);
						} // if

						var lowerScale = (ScaleParameter)visibleIndicator.Scale[1];

						if (lowerScale.IsScalingEnabled)
						{
							double lowerValue = Convert.ToDouble(lowerScale.ScaleValue);
							context.DrawTextAt(new PointSegment(0, lowerValue, 2, -12), lowerValue.ToString(levelFormat), true);
						} // if

						// Flush.
						context.InitDrawingTools();
					} // if
				}
				else
				{
					// The renderer's own indicator sets the target range into which the other
					// indicators' levels are mapped.
					var chartMax = indicator.MaxDisplayLimit;
					var chartMin = indicator.MinDisplayLimit;

					double indicatorMax = visibleIndicator.MaxDisplayLimit;
					double indicatorMin = visibleIndicator.MinDisplayLimit;
					var indicatorMinScale = chartMin - indicatorMin * (chartMax - chartMin) / (indicatorMax - indicatorMin);
					// Example: this range 0..100 and the other -1..1 give a ratio of 100 / 2 = 50
					// and an offset of 0 - (-1) * 50 = 50, so level 0.5 is placed at 50 + 25 = 75. The
					// offset is scaled by the ratio, so the mapping holds when ranges differ in
					// size. Equal max and min on the other indicator divide
					// by zero.
					var indicatorDisplayRange = (chartMax - chartMin) / (indicatorMax - indicatorMin);

					foreach (IndicatorLevel indicatorLevel in visibleIndicator.IndicatorModel.Levels)
					{
						context.DrawTextAt(new PointSegment(0, indicatorMinScale + indicatorDisplayRange * indicatorLevel.Value, 2, -6), indicatorLevel.Value.ToString(levelFormat), true);
					} // foreach
				} // else
			} // foreach

			// Render series.
			{
				// Only IDrawingTool and DeploymentSet items draw onto the indicator axis; other
				// chart items are skipped.
				IEnumerable<IChartItem> editors = chart.ChartItems;

				foreach (IChartItem editor in editors)
				{
					// We render only custom rendered things.
					if (editor is IDrawingTool || editor is DeploymentSet)
						editor.IndicatorYAxisRenderer.HideDrive(clippingBounds, rect, context);
				} // foreach
			}
		} // HideDrive()


		// ---------------------------------------------------------------
		private bool SearchActivity(IndicatorVm candidate)
		{
			// A shown indicator counts only if the section check passes for this renderer's
			// section; a hidden indicator never counts.
			if (candidate.IsShowed)
				return NodeEditor.FreeDatabase(candidate.IndicatorModel.SectionId, Section.Id);

			return false;
		} // SearchActivity()

		#endregion
	}  // class QueueProvider
} // Client.Chart
