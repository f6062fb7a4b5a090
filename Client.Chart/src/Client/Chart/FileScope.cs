/*
 * Draws the price chart's background grid, day separators and time axis, and supplies bar data and
 * bar styles to the chart body. FileScope computes one grid step from the ratio of view to screen
 * size and caches it, and its body and X-axis renderers both ask it for that step on every draw.
 * NodeDesigner reads bars from an IBarSeries on request and tracks instrument and period changes
 * from the view model. Once enough bars are loaded after such a change, it calls
 * Model.FormatAssembly, unless an AccountLoggedOutEvent has arrived since. AssistantInfo passes
 * bar styles through from the view model and raises change notifications that NodeDesigner
 * forwards to its Model.
 */
using System;
using System.Linq;
using System.Windows;
using Client.Contracts;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using Model;

namespace Client.Chart
{
	internal sealed class FileScope : ControlTree
	{
		#region Constructors

		/// <summary>
		/// Each renderer gets this instance as its owner, so all of them share the one cached grid
		/// step and Model.
		/// </summary>
		public FileScope()
		{
			bodyRenderer = new OutlineAttribute(
				this);
			xAxisRenderer = new NodeDictionary(
				this);
			yAxisRenderer = new WindowTree(
				this);
		}

		#endregion

		#region Properties

		public DatabaseToken Model
		{
			get { return model; }
			set { model = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the grid step in view units and recomputes it only when either scale moved by
		/// more than 1% of its cached value, or when DiskScope.FreeDatabase reports true for the
		/// cached Y scale. For example, a cached X scale of 2.0 and a new one of 2.015 differ by
		/// 0.015, under the 0.02 threshold, so the old step is reused. After BuildAssistant both
		/// cached scales are 0, so the threshold is 0 and any nonzero scale forces a recompute.
		/// </summary>
		public Size ShowProject(Rect viewRect, Rect screenRect)
		{
			double scaleX = (double)viewRect.Width / screenRect.Width;
			double scaleY = (double)viewRect.Height / screenRect.Height;
			if ((Math.Abs(lastScaleX - scaleX) > Math.Abs(lastScaleX * 0.01)) || DiskScope.FreeDatabase(lastScaleY) || (Math.Abs(lastScaleY - scaleY) > Math.Abs(lastScaleY * 0.01)))
			{
				if (Model.IsTickChartMode)
				{
					// Tick charts keep only the vertical step, and a width of 0 makes the body and
					// X-axis renderers skip their vertical lines and labels.
					gridStep = ChartScaleConverter.InsertDatabase(viewRect, screenRect, false);
					gridStep = new Size(0.0, gridStep.Height);
				}
				else
					gridStep = Model.ViewProperties.GridStyle == 1
						? ChartScaleConverter.InsertDatabase(viewRect, screenRect, true)
						: ChartScaleConverter.InsertDatabase(viewRect, screenRect, false);
				// The scales are cached only on recompute, so many small changes that each stay
				// under 1% can add up without triggering a new step.
				lastScaleX = scaleX;
				lastScaleY = scaleY;
			}
			return gridStep;
		}

		/// <summary>
		/// Clears the cache so that the next ShowProject call recomputes the step whatever the
		/// scale.
		/// </summary>
		public void BuildAssistant()
		{
			lastScaleX = 0.0;
			lastScaleY = 0.0;
			gridStep = Size.Empty;
		}

		#endregion

		#region Fields

		private readonly IChartItemRenderer
			bodyRenderer;

		private readonly NodeDictionary
			xAxisRenderer;

		private readonly WindowTree
			yAxisRenderer;

		/// <summary>
		/// Scales from the last recompute, as view units per screen pixel on each axis.
		/// </summary>
		private double
			lastScaleX,
			lastScaleY;

		/// <summary>
		/// Last computed step: Height spaces horizontal lines and Width spaces vertical lines and
		/// time labels.
		/// </summary>
		private Size
			gridStep;

		private DatabaseToken
			model;

		#endregion

		#region FileScope members

		public TimeSpan DataPeriod
		{
			get { return ActionLayout.FreeDatabase(1.0d); }
		}

		#region IViewRenderer members

		public override IChartItemRenderer BodyRenderer
		{
			get { return bodyRenderer; }
		}

		public override IChartItemRenderer XAxisRenderer
		{
			get { return xAxisRenderer; }
		}

		public override IChartItemRenderer YAxisRenderer
		{
			get { return yAxisRenderer; }
		}

		#endregion

		#endregion
	}

	internal sealed class OutlineAttribute : FileSite
	{
		#region Constructors

		public OutlineAttribute(FileScope
			owner)
		{
			this.owner = owner;
		}

		#endregion

		#region IViewBodyRenderer implementation

		/// <summary>
		/// Gets the shared grid step from the owner first, so body and axes draw with the same
		/// spacing.
		/// </summary>
		public override void HideDrive(Rect viewRect, Rect
			screenRect, IChartDrawingSurface
			                        canvas)
		{
			var step = owner.ShowProject(viewRect, screenRect);
			HideDrive(viewRect, screenRect, canvas,
			               step);
		}

		/// <summary>
		/// GridStyle 2 draws only day lines, and 1 draws the three-tier grid plus day lines. Any
		/// other value draws a plain grid at multiples of the step. In the plain grid, day lines
		/// appear only when there is a vertical step.
		/// </summary>
		public void HideDrive(Rect viewRect, Rect
			screenRect, IChartDrawingSurface
			                         canvas, Size
				             gridStep)
		{
			if (owner.Model.ViewProperties.GridStyle == 2)
				DrawDayLines(viewRect, canvas);
			else if (owner.Model.ViewProperties.GridStyle == 1)
			{
				DrawDetailedGrid(viewRect, canvas, gridStep);
				DrawDayLines(viewRect, canvas);
			}
			else
			{
				canvas.SetDrawingTools(owner.Model.Style.GridStyle, false);
				// The int cast truncates toward zero. With Top 25 and step 10 the first line is at
				// 20, and the loop runs past Bottom by up to one step so the edges are covered.
				double
					firstY = ((int) (viewRect.Top / gridStep.Height))*
					                  gridStep.Height;
				double
					y = firstY;
				while (y < viewRect.Bottom + gridStep.Height)
				{
					canvas.DrawHorizontalLine(y,
					                       viewRect.Left, viewRect.Right
					);
					y += gridStep.Height;
				}

				if (gridStep.Width > 0.0)
				{
					double
						firstX = ((int) (viewRect.Left / gridStep.Width))*gridStep.Width;
					double
						x = firstX;
					while (x < viewRect.Right + gridStep.Width)
					{
						canvas.DrawVerticalLine(x, viewRect.Bottom, viewRect.Top);
						x += gridStep.Width;
					}

					DrawDayLines(viewRect, canvas);
				}
			}
		}

		/// <summary>
		/// Nothing is drawn when days are hidden or for PreciseMinute periods. Each date from the
		/// aligned first day up to the right edge's day is turned into a bar index and then into an
		/// x position.
		/// </summary>
		private void DrawDayLines(Rect viewRect, IChartDrawingSurface
			canvas)
		{
			if (!owner.Model.ViewProperties.ShowDays ||
			    owner.Model.Period.Type == PeriodType.PreciseMinute)
				return;

			var day =
				GetFirstDay(ChartScaleConverter.SearchStream(viewRect.Left, owner.Model.Period.Type), owner.Model.Period).Date;

			var lastDay =
				ChartScaleConverter.SearchStream(viewRect.Right, owner.Model.Period.Type).Date;

			canvas.SetDrawingTools(owner.Model.Style.DayLineStyle,
			                        false);

			while (day <= lastDay)
			{
				int
					index = TimeConverter.DateTimeToIndex(day, owner.Model.Period);
				double
					x = IndexToX(index);

				canvas.DrawVerticalLine(x, viewRect.Bottom,
				                             viewRect.Top);
				day =
					GetNextDay(day, owner.Model.Period);
			}
		}

		/// <summary>
		/// Minute charts, and hour charts of up to 2 hours, step one day past weekends: Friday goes
		/// to Monday, and Saturday goes to Sunday and then Monday. Hour charts of 3 to 12 hours
		/// move back to that week's Monday and then add 7 days. A Wednesday moves back 2 days, but
		/// a Sunday has value 0, is not moved back, and goes to the next Sunday.
		/// </summary>
		private static DateTime GetNextDay(DateTime
			date, Period period)
		{
			if (period.Type == PeriodType.Minute ||
			    (period.Type == PeriodType.Hour &&
			     period.Count <= 2))
			{
				date = date.AddDays(1.0);
				if (date.DayOfWeek == DayOfWeek.Sunday)
					return date.AddDays(1.0);
				if (date.DayOfWeek == DayOfWeek.Saturday)
					return date.AddDays(2.0);
				return date;
			}

			if (period.Type == PeriodType.Hour)
				if (period.Count >= 3)
					if (period.Count <= 12)
					{
						if ((int) date.DayOfWeek > 1)
							date = date.AddDays(((int) date.DayOfWeek)*-1 + 1);
						return date.AddDays(7.0);
					}

			// Day and month charts move to the 1st of the month, except on days 30 and 31, then
			// add that month's length to reach the next 1st. A weekend result is moved on to
			// Monday.
			if (period.Type == PeriodType.Day ||
			    period.Type == PeriodType.Month)
			{
				if (date.Day > 1)
					if (date.Day < 30)
						date = date.AddDays(date.Day*-1 + 1);
				int
					daysInMonth = DateTime.DaysInMonth(date.Year,
					                                        date.Month);
				date = date.AddDays(daysInMonth);
				int index = (int) date.DayOfWeek;
				if (index == 0) date = date.AddDays(1.0);
				if (index == 6)
					date = date.AddDays(2.0);
				return date;
			}

			// Every other period type advances by one calendar day.
			return date.AddDays(1.0);
		}

		/// <summary>
		/// Aligns the starting date with the same rules GetNextDay uses, so the series falls on
		/// Mondays or month starts. The result has its time of day removed.
		/// </summary>
		private static DateTime
			GetFirstDay(DateTime date, Period
			                                     period)
		{
			if (period.Type == PeriodType.Hour)
				if (period.Count >= 3)
					if (period.Count <= 12)
					{
						var dayOfWeek = (int) date.DayOfWeek;
						if (dayOfWeek > 1)
							date = date.AddDays(dayOfWeek*-1 + 1);
					}

			if (period.Type == PeriodType.Day ||
			    period.Type == PeriodType.Month)
			{
				if (date.Day > 1 && date.Day < 30)
					date = date.AddDays(date.Day*-1 + 1);
				// The weekday is read once, so at most one of the two weekend shifts applies.
				DayOfWeek
					dayOfWeek = date.DayOfWeek;
				if (dayOfWeek == DayOfWeek.Sunday)
					date = date.AddDays(1.0);
				if (dayOfWeek == DayOfWeek.Saturday)
					date = date.AddDays(2.0);
			}

			return date.Date;
		}

		/// <summary>
		/// Major horizontal lines fall every two height steps and medium lines halfway between
		/// them. Minor lines divide each major block into tenths and skip the fifth, which is where
		/// the medium line sits. With height 5 and Top 23: majors at 20, 30, …, mediums at 25, 35,
		/// …, and minors from the block at 10 at 11–14 and 16–19.
		/// </summary>
		private void DrawDetailedGrid(Rect viewRect, IChartDrawingSurface
			canvas, Size
			                         gridStep)
		{
			canvas.SetDrawingTools(owner.Model.Style.GridStyleMajor,
			                        false);

			double
				majorStepY = gridStep.Height*2;
			double
				firstY = ((int) (viewRect.Top/majorStepY))*
				                  majorStepY;
			double
				y = firstY;
			while (y < viewRect.Bottom + majorStepY)
			{
				canvas.DrawHorizontalLine(y,
				                          viewRect.Left, viewRect.Right);
				y += majorStepY;
			}

			canvas.SetDrawingTools(owner.Model.Style.GridStyleMedium,
			                        false);

			double firstMediumY = ((int) (viewRect.Top/majorStepY))*
			                       majorStepY + majorStepY/2;
			for (double
				mediumY = firstMediumY;
				mediumY < viewRect.Bottom + majorStepY;
				mediumY +=
				majorStepY)
				canvas.DrawHorizontalLine(mediumY,
				                          viewRect.Left, viewRect.Right);

			canvas.SetDrawingTools(owner.Model.Style.GridStyleMinor,
			                        false);

			// Minor blocks start one major step early, so tenths above the first major line are
			// drawn too.
			double
				firstBlockY = ((int) (viewRect.Top/majorStepY))*
				           majorStepY - majorStepY;
			double
				minorStepY = majorStepY/10.0d;
			double
				blockY = firstBlockY;
			while (blockY < viewRect.Bottom + majorStepY)
			{
				double minorY = blockY + minorStepY;
				for (int
					line = 1;
					line < 10;
					++line)
				{
					if (line != 5)
						canvas.DrawHorizontalLine(minorY,
						                          viewRect.Left, viewRect.Right);
					minorY += minorStepY;
				}

				blockY += majorStepY;
			}

			// The vertical tiers use the width as the major step without doubling it. Medium lines
			// start half a step before the first major line.
			if (!(gridStep.Width > 0.0)) return;
			canvas.SetDrawingTools(owner.Model.Style.GridStyleMajor,
			                        false);

			double
				firstX = ((int) (viewRect.Left/gridStep.Width))*
				             gridStep.Width;
			double
				x = firstX;
			while (x < viewRect.Right + gridStep.Width)
			{
				canvas.DrawVerticalLine(x,
				                             viewRect.Bottom, viewRect.Top);
				x += gridStep.Width;
			}

			canvas.SetDrawingTools(owner.Model.Style.GridStyleMedium,
			                        false);

			double
				firstMediumX = ((int) (viewRect.Left/gridStep.Width))*
				                    gridStep.Width - gridStep.Width/2;
			for (double
				mediumX = firstMediumX;
				mediumX < viewRect.Right + gridStep.Width;
				mediumX += gridStep.Width)
				canvas.DrawVerticalLine(mediumX,
				                             viewRect.Bottom, viewRect.Top);

			canvas.SetDrawingTools(owner.Model.Style.GridStyleMinor,
			                        false);

			double
				firstBlockX = ((int) (viewRect.Left/gridStep.Width))*
				                  gridStep.Width - gridStep.Width;
			double
				minorStepX = gridStep.Width/10d;
			double
				blockX = firstBlockX;
			while (blockX < viewRect.Right + gridStep.Width)
			{
				double minorX = blockX + minorStepX;
				for (int
					line = 1;
					line < 10;
					++line)
				{
					if (line != 5)
						canvas.DrawVerticalLine(minorX,
						                             viewRect.Bottom, viewRect.Top);
					minorX += minorStepX;
				}

				blockX += gridStep.Width;
			}
		}

		/// <summary>
		/// Maps a bar index to its time under the current period and then to a chart x position.
		/// </summary>
		private double
			IndexToX(int index)
		{
			return ChartScaleConverter.PublishProject(
				TimeConverter.IndexToDateTime(index, owner.Model.Period),
				owner.Model.Period.Type);
		}

		#endregion

		#region Private members

		private readonly FileScope
			owner;

		#endregion
	}

	internal sealed class NodeDictionary : FileSite
	{
		#region Constructors

		public NodeDictionary(FileScope owner)
		{
			// The culture field initializer has already run here, so its DateTimeFormat can be
			// passed in before the owner is assigned.
			PathInfo.FreeDatabase(culture.DateTimeFormat,
				string.Format(OutlineService.FreeDatabase(20145),
					AspectAttribute.FreeDatabase(culture.DateTimeFormat)
						.Replace(OutlineService.FreeDatabase(20158), OutlineService.FreeDatabase(20163))
						.Replace(OutlineService.FreeDatabase(20166), OutlineService.FreeDatabase(20171))
						.Replace(OutlineService.FreeDatabase(3792), OutlineService.FreeDatabase(20174))
						.Replace(OutlineService.FreeDatabase(20177), OutlineService.FreeDatabase(20174))
						.Replace(OutlineService.FreeDatabase(20163), OutlineService.FreeDatabase(20180))
						.Replace(OutlineService.FreeDatabase(20171), OutlineService.FreeDatabase(20166))
						.Replace(OutlineService.FreeDatabase(20187), " "),
					OutlineService.FreeDatabase(20196)));

			this.owner = owner;
		}

		#endregion

		#region Properties

		public double
			Step
		{
			get { return step; }
			// Raises the change event through TestToolbox only when the value actually changes.
			// HideDrive writes the field directly and raises nothing.
			set
			{
				if (Math.Abs(step - value) > double.Epsilon)
				{
					step = value;
					TestToolbox(EventArgs.Empty);
				}
			}
		}

		#endregion

		#region IViewBodyRenderer implementation

		public override void HideDrive(Rect viewRect, Rect
			screenRect, IChartDrawingSurface
			                         canvas)
		{
			// Uses the owner's vertical step, so the ticks line up with the body grid. A step of
			// 0, as in tick charts, draws no axis.
			step = owner.ShowProject(viewRect, screenRect).Width;

			if (!(step > 0.0)) return;
			double
				firstX = viewRect.Left;
			firstX = ((int) (firstX/step))*
			                   step;

			double endX = viewRect.Right + step;

			for (double
				x = firstX;
				x < endX;
				x += step)
			{
				// A short tick is drawn at each step position, and its label is placed 24 units
				// away.
				canvas.DrawLineSegment(new Point(x, 0.0)
				                             , new Point(x, 2.0), true);
				if (owner != null)
				{
					DateTime
						time =
							owner.Model.EditDomain(x);
					// Steps wider than 100 units use a format taken from FileStack's culture, and
					// narrower steps use a format from this renderer's culture.
					if (step > 100.0)
						canvas.DrawTextAt(new PointSegment(x, 0.0, -24.0, 1.0),
						                            time.ToString(
							                            AspectAttribute.FreeDatabase(FileStack.FreeDatabase().DateTimeFormat)),
						                            true);
					else
						canvas.DrawTextAt(new PointSegment(x, 0.0, -24.0, 1.0),
						                            time.ToString(EmulatorFactory.FreeDatabase(culture.DateTimeFormat)),
						                            true);
				}
			}
		}

		#endregion

		#region Private members

		private readonly FileScope
			owner;

		private double
			step;

		private readonly System.Globalization.CultureInfo
			culture = QueueDictionary.FreeDatabase(ServerConverter.FreeDatabase(global::Model.Client.ProgramCulture.previousOutput));

		#endregion
	}

	public sealed class NodeDesigner : ControlTree, IDisposable
	{
		#region Constructors

		/// <summary>
		/// Takes snapshots of the instrument and period so that later changes can be detected. It
		/// also subscribes to AccountLoggedOutEvent by casting the view model through object to
		/// DatabaseToken, so the view model must also be a DatabaseToken.
		/// </summary>
		public NodeDesigner(GarsaVik.Client.ViewModel.Chart.IChartViewModel viewModel)
		{
			chartViewModel = viewModel;
			Properties = new AssistantInfo(viewModel);
			Properties.PropertyChanged += OnPropertiesChanged;
			viewModel.PropertyChanged += OnViewModelPropertyChanged;
			bodyRenderer = new ClientSite(this, viewModel);
			yAxisRenderer = new CurrentPriceAxisRenderer(viewModel.ChartModel,
												  viewModel.Style, false);
			instrumentId = chartViewModel.InstrumentId;
			period = chartViewModel.Period;
			if (chartViewModel != null)
				((DatabaseToken) (object) chartViewModel).EventManager.ShowPane<global::Model.Client.AccountLoggedOutEvent>(
					OnImageOptions);
		}

		#endregion

		#region Properties

		public AssistantInfo Properties
		{
			get { return properties; }
			private set { properties = value; }
		}

		public DatabaseToken Model
		{
			get { return model; }
			set { model = value; }
		}

		public CurrentPriceAxisRenderer VAxisRenderer
		{
			get { return yAxisRenderer; }
		}

		public IBarSeries BarSeries
		{
			get { return barSeries; }
			set { barSeries = value; }
		}

		/// <summary>
		/// Returns 0 without an instrument, and otherwise the ask or bid price that PriceType
		/// selects.
		/// </summary>
		public double LastPrice
		{
			get
			{
				if (Model.Instrument == null)
					return 0.0;
				return Model.PriceType == PriceType.Ask ? Model.Instrument.Ask.Price : Model.Instrument.Bid.Price;
			}
		}

		#endregion

		#region Event handler's

		/// <summary>
		/// Records the event so that the next qualifying LoadDrive skips Model.FormatAssembly.
		/// </summary>
		private void OnImageOptions(global::Model.Client.AccountLoggedOutEvent
			options)
		{
			eventReceived = true;
		}

		/// <summary>
		/// Updates the Y axis when the style changes and compares the new instrument and period
		/// with the snapshots. The change flags stay set until LoadDrive clears them, and while
		/// either is set, any property change clears eventReceived.
		/// </summary>
		private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == OutlineService.FreeDatabase(19456))
				this.yAxisRenderer.Style = this.chartViewModel.Style;
			if (e.PropertyName == OutlineService.FreeDatabase(5131))
			{
				instrumentChanged = ((GarsaVik.Client.ViewModel.Chart.IChartViewModel)sender).InstrumentId != instrumentId;
				instrumentId = ((GarsaVik.Client.ViewModel.Chart.IChartViewModel)sender).InstrumentId;
			}
			if (e.PropertyName == OutlineService.FreeDatabase(5152))
			{
				periodChanged = ((GarsaVik.Client.ViewModel.Chart.IChartViewModel)sender).Period !=
							   period;
				period = ((GarsaVik.Client.ViewModel.Chart.IChartViewModel)sender).Period;
			}

			if (periodChanged || instrumentChanged)
				eventReceived = false;
		}

		/// <summary>
		/// Forwards every AssistantInfo change, such as a new RatesDrawStyle, to the Model when one
		/// is attached.
		/// </summary>
		private void OnPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (this.Model != null)
				this.Model.SearchStub(OutlineService.FreeDatabase(20207));
		}

		#endregion

		#region Rendering methods

		#region IViewRenderer implementation

		public override IChartItemRenderer BodyRenderer
		{
			get { return bodyRenderer; }
		}

		public override IChartItemRenderer YAxisRenderer
		{
			get { return yAxisRenderer; }
		}

		#endregion

		#endregion

		#region Data sereies

		public Guid SymbolId
		{
			get { return barSeries.InstrumentId; }
		}

		public Period Period
		{
			get { return barSeries.Period; }
		}

		/// <summary>
		/// A series PriceScale of -1 means the instrument's scale is used, or 5 without an
		/// instrument. This getter needs barSeries to be set.
		/// </summary>
		public int PriceScale
		{
			get
			{
				int
					defaultScale = Model.Instrument == null
					                        	? DefaultPriceScale
					                        	: Model.Instrument.PriceScale;
				if (barSeries.PriceScale == -1)
					return defaultScale;
				else
					return barSeries.PriceScale;
			}
		}

		/// <summary>
		/// MaxRange bounds all bars the series can supply, while Range bounds the ones already
		/// prepared. Both return 0 when there is no series.
		/// </summary>
		public int FirstBarIndex
		{
			get
			{
				if (barSeries == null)
					return 0;
				else
					return barSeries.MaxRange.From;
			}
		}

		public int LastBarIndex
		{
			get
			{
				if (barSeries == null)
					return 0;
				else
					return barSeries.MaxRange.To;
			}
		}

		public int FirstPreparedBarIndex
		{
			get
			{
				if (barSeries == null)
					return 0;
				else
					return barSeries.Range.From;
			}
		}

		public int LastPreparedBarIndex
		{
			get
			{
				if (barSeries == null)
					return 0;
				else
					return barSeries.Range.To;
			}
		}

		/// <summary>
		/// Returns null for indexes outside the prepared range, not only when there is no series.
		/// </summary>
		public Bar
			DisconnectComponent(int index)
		{
			if (barSeries == null || !barSeries.Range.IsIncludes(index))
				return null;
			return barSeries[index];
		}

		/// <summary>
		/// Model must be set because it receives the request before the null check. to - from + 1
		/// must not be negative. Positions outside the prepared range stay null, so with from 10
		/// and to 14 the array holds 5 entries and index 12 is at position 2.
		/// </summary>
		public Bar[]
			LoadDrive(int from, int to)
		{
			Model.NavigatePath(
				string.Format(
					OutlineService.FreeDatabase(
						20236), from, to));

			if (barSeries == null)
				return null;

			IndexRange
				range = new IndexRange(from, to);

			// An empty range or a changed instrument or period marks a load that is waiting for
			// enough bars.
			if (barSeries.Range.IsEmpty || instrumentChanged || periodChanged)
				keywordsHandle = true;

			if (!barSeries.Range.IsIncludes(range))
				barSeries.PrepareRange(range);
			Bar[]
				bars = new Bar[to - from + 1];
			for (int
				index = from,
				       position = 0; index <= to;
				     ++index,
				     ++position)
			{
				if (barSeries.Range.IsIncludes(index))
					bars[position] = barSeries[index];
			}

			if (keywordsHandle)
			{
				// At 50 or more non-null bars the pending state ends: the flags are cleared and
				// Model.FormatAssembly is called only if no AccountLoggedOutEvent arrived. It runs
				// at most once per pending state.
				if (bars.Count(Filter) >= 50)
				{
					keywordsHandle = false;
					instrumentChanged = false;
					periodChanged = false;
					if (!eventReceived)
						Model.FormatAssembly();
					eventReceived = false;
				}
			}

			return bars;
		}

		public void ViewPath()
		{
		}

		public void
			UnregisterSelection(IndexRange range)
		{
			bodyRenderer.DisablePartition(range);
		}

		/// <summary>
		/// Detaches only the Properties handler before releasing references, and the body renderer
		/// is disposed last.
		/// </summary>
		public void Dispose()
		{
			Properties.PropertyChanged -= OnPropertiesChanged;
			barSeries = null;
			Model = null;
			Properties = null;
			bodyRenderer.Dispose();
		}

		private static bool Filter(Bar
			bar)
		{
			return bar != null;
		}

		#endregion

		#region NodeDesigner members

		#region Fields

		private readonly ClientSite
			bodyRenderer;

		private readonly CurrentPriceAxisRenderer
			yAxisRenderer;

		private readonly GarsaVik.Client.ViewModel.Chart.IChartViewModel
			chartViewModel;

		private IBarSeries
			barSeries;

		private Guid
			instrumentId;

		private Period
			period;

		/// <summary>
		/// Fallback decimal places when the series defers and no instrument is loaded.
		/// </summary>
		private const int
			DefaultPriceScale = 5;

		/// <summary>
		/// eventReceived suppresses the next FormatAssembly call, and the other two flags record
		/// changes seen since the last completed load.
		/// </summary>
		private bool
			eventReceived,
			instrumentChanged,
			periodChanged;

		/// <summary>
		/// True while a load waits for at least 50 non-null bars. It is internal, so other code in
		/// the assembly can also set it.
		/// </summary>
		internal bool
			keywordsHandle;

		private AssistantInfo
			properties;

		private DatabaseToken
			model;

		#endregion

		#endregion
	}

	public sealed class AssistantInfo :
		IRatesProperties, System.ComponentModel.INotifyPropertyChanged
	{
		#region Constructors

		public AssistantInfo(GarsaVik.Client.ViewModel.Chart.IChartViewModel
			viewModel)
		{
			this.viewModel = viewModel;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The style getters read the view model's current Style on every call, so nothing is
		/// cached here.
		/// </summary>
		public GarsaVik.Client.Contracts.Chart.Styles.LineStyle
			UpBarBorderStyle
		{
			get { return this.viewModel.Style.UpBarBorderStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.Styles.FillStyle
			UpBarFillStyle
		{
			get { return this.viewModel.Style.UpBarFillStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.Styles.LineStyle
			DownBarBorderStyle
		{
			get { return this.viewModel.Style.DownBarBorderStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.Styles.FillStyle
			DownBarFillStyle
		{
			get { return this.viewModel.Style.DownBarFillStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.Styles.LineStyle
			ZeroBarBorderStyle
		{
			get { return this.viewModel.Style.ZeroBarBorderStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.Styles.LineStyle
			VolumesStyle
		{
			get { return this.viewModel.Style.VolumesStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.Styles.LineStyle
			PriceLineStyle
		{
			get { return this.viewModel.Style.PriceLineStyle; }
		}

		public GarsaVik.Client.Contracts.Chart.RatesDrawStyle RatesDrawStyle
		{
			get { return this.ratesDrawStyle; }
			// Notifies on every assignment, even with an unchanged value. The explicit name
			// overrides CallerMemberName.
			set
			{
				this.ratesDrawStyle = value;
				OnPropertyChanged(OutlineService.FreeDatabase(20263));
			}
		}

		#endregion

		#region INotifyPropertyChanged implementation

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(
			[System.Runtime.CompilerServices.CallerMemberName] string
			propertyName = null)
		{
			// Copying the handler to a local first means an unsubscribe between the null check and
			// the call cannot cause a null invocation.
			var arg = new System.ComponentModel.PropertyChangedEventArgs(
				propertyName);
			var handler = this.PropertyChanged;
			if (handler != null)
				handler(this, arg);
		}

		#endregion

		#region Fields

		private readonly GarsaVik.Client.ViewModel.Chart.IChartViewModel
			viewModel;

		private GarsaVik.Client.Contracts.Chart.RatesDrawStyle
			ratesDrawStyle;

		#endregion
	}
}
