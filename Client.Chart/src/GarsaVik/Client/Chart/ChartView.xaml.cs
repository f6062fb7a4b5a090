/*
 * Hosts a WinForms chart render control inside a WPF user control and drives its horizontal scale
 * and scroll position through the `_controller` object. Assigning `ViewModel` does most of the
 * setup: it swaps event subscriptions, adopts the model's view properties, converts the default
 * scale into grid units and positions the view. Two flags carry state between handlers.
 * `_isViewInitializationProcessed` makes initial positioning retry until it succeeds, and
 * `_isAutoScaled` makes vertical fitting retry after data, size or property changes. The control
 * also handles drag and drop onto the chart, picks cursors, shows bar and position tooltips, and
 * captures images through a cloned view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Client.Chart;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.LayoutControls.Themes.NormeRix;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Drag;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Testing.Common;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using Model;
using Model.Client;
using Cursor = System.Windows.Forms.Cursor;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using ThemeCursors = GarsaVik.Client.LayoutControls.Tools.Theme.Cursors;
using TrendLine = GarsaVik.Client.Chart.ViewModel.Tools.TrendLine;
using MemoryStream = System.IO.MemoryStream;
using Rectangle = System.Drawing.Rectangle;
using CachedOhlcTooltip = Client.Chart.ConfigService;
using StopLossTooltip = Client.Chart.PathSettings;
using TakeProfitTooltip = Client.Chart.MenuItemTable;
using TestingChartVm = Client.Chart.DatabaseToken;

namespace GarsaVik.Client.Chart
{
	/// <summary>
	/// Interaction logic for ChartView.xaml
	/// </summary>
	public partial class ChartView : UserControl, IChartView, IDisposable, IStateful<IViewState>
	{
		/// <summary>
		/// Fallback for `DataEndMarkerPos` when end shift is off or the stored position is not
		/// positive.
		/// </summary>
		public const double DefaultEndMarkerPos = 0.99;
		/// <summary>
		/// Absolute X scale, in the same units as `_zoomValues`. It is first stored raw in
		/// `QuoteStub`, and the `ViewModel` setter later divides it by the grid step width.
		/// </summary>
		private const double DefaultXScale = 7;
		private const int DefaultPriceScale = 5;
		/// <summary>
		/// Tick-chart counterpart of `DefaultXScale`, used only when the `ViewModel` setter
		/// converts the default scale.
		/// </summary>
		private const double TickCahrtXScale = 10;
		/// <summary>
		/// Pixel offsets of the ATS indicator from the chart's right edge and top. They are applied
		/// both when the indicator is created and on every chart resize.
		/// </summary>
		private const int XAtsIndicatorOffset = 85;
		private const int YAtsIndicatorOffset = 15;
		/// <summary>
		/// Set by OR-ing in the result of `SplitTextFile`, so it stays true until a handler clears
		/// it. While it is false, most handlers refresh again.
		/// </summary>
		private bool _isAutoScaled;
		/// <summary>
		/// Holds the result of `InsertMenuItem`. It stays false, and initial positioning is
		/// retried, until the body has width and a view model exists.
		/// </summary>
		private bool _isViewInitializationProcessed;
		private readonly BitmapEventArgs _controller;
		private IChartViewProperties _viewProperties;
		private IChartViewModel _viewModel;
		private IChartView _cloneView;
		private Bar _tooltipBar;
		private Guid _tooltipPositionId = Guid.Empty;
		/// <summary>
		/// Only views built by `CloneView` dispose their own view model in `Dispose`.
		/// </summary>
		private bool _createdByCloneView;
		/// <summary>
		/// Set in `SetInstrument`: 1000000 when the new instrument's `PriceScale` equals
		/// `DefaultPriceScale`, otherwise 10000.
		/// </summary>
		private double _maxYZoomFactor;
		private ElementHost _atsStateIndicatorHost;
		private Cursor _crossCursor;
		private Cursor _slTpCursor;
		/// <summary>
		/// Zoom ladder of absolute scales, where an absolute scale is `QuoteStub` times the grid
		/// step width. `ZoomIn` and `ZoomOut` move one rung, and `UpdateZoomAvailability` disables
		/// the buttons at either end.
		/// </summary>
		private readonly int[] _zoomValues = { 1, 2, 3, 5, 8, 13, 21, 34, 54, 89, 144 };
		/// <summary>
		/// Blocks the `PrepareCloneView` task until `OnRatesLoaded` signals. Being auto-reset, each
		/// `Set` releases a single wait.
		/// </summary>
		private readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
		/// <summary>
		/// One tooltip service shared by bar and position tooltips, so hiding either closes
		/// whatever is shown.
		/// </summary>
		private readonly ExToolTipService _extooltipService = new ExToolTipService();
		private IChartViewManager _viewManager;
		private bool _isDisposed;
		private bool _isMarkerDrawn;

		/// <summary>
		/// Lets the element bring its children into view only when allowed, so that a chart getting
		/// the focus does not scroll the workspace that holds it.
		/// </summary>
		public static void RequestBringIntoView(FrameworkElement element, bool allow)
		{
			// The handler captures `allow`, so each call adds another handler rather than
			// replacing an earlier one.
			element.RequestBringIntoView += (sender, e) => e.Handled = !allow;
		}

		/// <summary>
		/// Starts with a fresh `XmlFileEventArgs` as the view properties. The view-model
		/// constructor chains through here before the model's own properties replace them.
		/// </summary>
		public ChartView()
			: this(new XmlFileEventArgs())
		{
		}
		/// <summary>
		/// Builds the view around its own view properties until a view model brings its own; the
		/// chart control's mouse and drag events are handled here.
		/// </summary>
		public ChartView(IChartViewProperties viewProperties)
		{
			// Must run first, because `QuotesChart` reads `_windowsFormsHost.Child`, which the
			// XAML creates.
			InitializeComponent();
			_controller = new BitmapEventArgs(this, QuotesChart);
			QuotesChart.AllowDrop = true;
			QuotesChart.DragOver += OnDragOverChartControl;
			QuotesChart.DragDrop += OnDragDropChartControl;
			QuotesChart.MouseUp += OnMouseUpChartControl;
			QuotesChart.MouseMove += OnMouseMove;
			QuotesChart.MouseLeave += OnMouseLeave;
			ExToolTipService.SetContext(this, _extooltipService);
			// Comes last because it writes to both `QuotesChart` and `_controller`. It also
			// guarantees `_viewProperties` is non-null from here on, since null throws.
			SetViewProperties(viewProperties);
		}

		internal ChartRenderControl QuotesChart
		{
			// The cast assumes the host's child is always the chart render control.
			// `CreateAtsStateIndicator` changes only the child's own controls, never the child
			// itself.
			get { return (ChartRenderControl)_windowsFormsHost.Child; }
		}

		public ChartView(IChartViewModel model)
			: this()
		{
			// The setter does all wiring. The `OnForceRefresh` subscription is made only on this
			// path and is removed in `Dispose`.
			ViewModel = model;
			ViewModel.OnForceRefresh += OnForceRefresh;
		}

		internal BitmapEventArgs Controller
		{
			get { return _controller; }
		}

		internal bool Disposed
		{
			get { return _isDisposed; }
			private set { _isDisposed = value; }
		}

		private Cursor CrossCursor
		{
			get
			{
				// Loaded once and cached. The colour scheme in effect at first use decides between
				// the white and dark image, and later scheme changes do not reload it.
				if (_crossCursor == null)
				{
					bool isDark = QuotesChart.Style.ColorSchemeName == ThemeManager.ColorSchemeName.Dark;
					using (MemoryStream stream = new MemoryStream(isDark ? Properties.Resources.ChartCrossWhite : Properties.Resources.ChartCross))
					{
						stream.Position = 0;
						_crossCursor = new Cursor(stream);
					}
				}
				return _crossCursor;
			}
		}

		private Cursor SlTpCursor
		{
			get
			{
				if (_slTpCursor == null)
				{
					// Lazily loaded cursor that `ListMemory` shows when the view model asks for
					// the Arrow cursor.
					using (MemoryStream stream = new MemoryStream(Properties.Resources.ChartSlTp))
					{
						stream.Position = 0;
						_slTpCursor = new Cursor(stream);
					}
				}
				return _slTpCursor;
			}
		}

		/// <summary>
		/// Ширина вертикального ценового рулера.
		/// </summary>
		public int VRulerWidth
		{
			get { return QuotesChart.VRulerWidth; }
		}

		/// <summary>
		/// Высота горизонтального ценового рулера.
		/// </summary>
		public int HRulerHeight
		{
			get { return QuotesChart.HRulerHeight; }
		}

		public double DataEndMarkerPos
		{
			get
			{
				// Returns the stored position only when end shift is on and the value is positive.
				// For example, `EndShift` true with `EndMarkerPos` 0 yields 0.99.
				if (_viewProperties != null)
				{
					if (_viewProperties.EndShift)
					{
						if (_viewProperties.EndMarkerPos > 0)
						{
							return _viewProperties.EndMarkerPos;
						}
					}
				}
				return DefaultEndMarkerPos;
			}
			set
			{
				if (_viewProperties != null)
				{
					// Stored even when end shift is off, in which case the getter ignores it.
					// Setting it also flags the view manager, so `ViewManager` must already be
					// assigned.
					_viewProperties.EndMarkerPos = value;
					ViewManager.IsShiftChartEnd = true;
				}
			}
		}

		/// <summary>
		/// Секции контрола.
		/// </summary>
		internal IList<ChartControlSection> Sections
		{
			get { return QuotesChart.Sections; }
		}

		public bool IsEndShift
		{
			get
			{
				return _viewProperties != null && _viewProperties.EndShift;
			}
			set
			{
				if (_viewProperties != null)
				{
					_viewProperties.EndShift = value;
					// Re-runs initial positioning so that the new end-shift setting takes effect
					// at once.
					ScrollToEnd();
				}
			}
		}

		public bool IsTickChartMode
		{
			get { return QuotesChart.IsTickChartMode; }
		}

		public System.Windows.Forms.Control ChartControl
		{
			get { return QuotesChart; }
		}

		public Cursor WinFormsCursor { get; private set; }

		public bool CanZoomIn { get; private set; }

		public bool CanZoomOut { get; private set; }

		public double MaxYZoomFactor
		{
			get { return _maxYZoomFactor; }
		}

		public IChartViewManager ViewManager
		{
			get { return _viewManager; }
			set
			{
				_viewManager = value;
				if (QuotesChart != null)
				{
					// Forwarded so the chart control and this view always share one manager.
					QuotesChart.ViewManager = value;
				}
			}
		}

		public IChartViewModel ViewModel
		{
			get { return _viewModel; }
			set
			{
				// Detaches the old model first so that only the current model's events drive this
				// view.
				if (_viewModel != null)
				{
					_viewModel.PropertyChanged -= ViewModelRenderItemUpdated;
					_viewModel.RatesDataAppeneded -= ViewModelRatesDataAppeneded;
				}
				_viewModel = value;

				if (_viewModel != null)
				{
					QuotesChart.OpenQueue(value.RenderItemMain);

					// The model's own view properties replace the current ones.
					// `SetViewProperties` then either applies the saved scale or resets to
					// defaults.
					SetViewProperties(_viewModel.ViewProperties);
					QuotesChart.ViewModel = value;
					if (_viewProperties != null)
					{
						_viewProperties.Caption = _viewModel.Name;

						// Only `ActionTree` properties carry a state object. The chart id is
						// copied there so that `GetState` reports it.
						var stateful = _viewProperties as ActionTree;
						if (stateful != null)
						{
							stateful.State.ChartId = _viewModel.ChartId;
						}
						if (_viewModel.ChartId != Guid.Empty)
						{
							EnableDisk();
						}
					}

					// Records the grid step the scale is expressed against. A later Name change
					// compares it with the model's grid step to decide whether to rescale.
					_controller.SplitWindow = QuotesChart.GridStep;

					// A `QuoteStub` exactly at the default means no saved scale was applied, so
					// the absolute default is converted into grid units. With grid width 5 this
					// gives 7/5 = 1.4, or 10/5 = 2.0 in tick mode. A zero grid width skips the
					// division.
					if (Math.Abs(_controller.QuoteStub - DefaultXScale) < double.Epsilon)
					{
						if (QuotesChart.GridStep.Width > 0)
						{
							if (_viewModel.IsTickChartMode)
							{
								_controller.QuoteStub = TickCahrtXScale / QuotesChart.GridStep.Width;
							}
							else
							{
								_controller.QuoteStub = DefaultXScale / QuotesChart.GridStep.Width;
							}
						}
					}
					// The first time, the view is positioned through `ProcessViewInitialization`.
					// Once that has succeeded, only the partition is rebuilt.
					if (!_isViewInitializationProcessed)
					{
						ProcessViewInitialization();
					}
					else
					{
						_controller.BuildPartition();
					}

					// Vertical fitting runs when it has not yet succeeded, and always for tick
					// charts.
					if (!_isAutoScaled || _viewModel.IsTickChartMode)
					{
						OnChartViewMustBeRefreshed();
					}

					// Subscriptions are added only after setup. Assigning null, as `Dispose` does,
					// therefore just unsubscribes.
					_viewModel.PropertyChanged += ViewModelRenderItemUpdated;
					_viewModel.RatesDataAppeneded += ViewModelRatesDataAppeneded;
					_controller.UpdateClient();
					QuotesChart.ReRender();
					// Passes the absolute scale. Only an exact match with a ladder end disables a
					// zoom direction.
					UpdateZoomAvailability(_controller.QuoteStub * QuotesChart.GridStep.Width);
				}
			}
		}

		public IChartViewProperties ViewProperties
		{
			get { return _viewProperties; }
		}

		internal Rect BodyBounds
		{
			get
			{
				return QuotesChart.BodyRect;
			}
		}

		internal bool MarkerLine
		{
			get { return _isMarkerDrawn; }
			private set { _isMarkerDrawn = value; }
		}

		[Import]
		internal IInstrumentsProcessor InstrumentsProcessor { get; set; }

		private void SetViewProperties(IChartViewProperties viewProperties)
		{
			if (viewProperties == null)
				throw new ArgumentNullException("viewProperties");

			if (_viewProperties != null)
			{
				// Detaches the previous properties so a replaced object no longer triggers
				// scrolling or scaling here.
				_viewProperties.PropertyChanged -= ViewPropertiesOnPropertyChanged;
			}

			_viewProperties = viewProperties;
			_viewProperties.PropertyChanged += ViewPropertiesOnPropertyChanged;

			QuotesChart.ViewProperties = viewProperties;

			// With a saved scale, the controller takes its values from the properties and both
			// flags are set. Handlers then skip positioning and fitting until something clears
			// them. Without one, the controller gets defaults and both steps are pending.
			if (_viewProperties.ScaleInitialized)
			{
				_controller.PublishSolution(_viewProperties);
				_isViewInitializationProcessed = true;
				_isAutoScaled = true;
			}
			else
			{
				_controller.QuoteStub = DefaultXScale;
				_controller.SelectContext = 0;
				_controller.ListComponent = -10000;
				_controller.CheckEmulator = 10000;
				_isViewInitializationProcessed = false;
				_isAutoScaled = false;
			}
		}

		private void UpdateZoomAvailability(double scale)
		{
			// Both directions start enabled. The top rung disables zoom-in, and the bottom rung
			// disables zoom-out. A scale between rungs, such as 143.6, keeps both enabled.
			CanZoomIn = true;
			CanZoomOut = true;

			if (Math.Abs(scale - _zoomValues[_zoomValues.Length - 1]) < double.Epsilon)
			{
				CanZoomIn = false;
				return;
			}
			if (Math.Abs(scale - _zoomValues[0]) < double.Epsilon)
			{
				CanZoomOut = false;
			}
		}

		private void ViewPropertiesOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			string propertyName = e.PropertyName;

			if (propertyName == ChartViewNaming.Autoscroll)
			{
				// Reacts only when the flag turns on; turning it off changes nothing here.
				if (_viewProperties.Autoscroll)
				{
					ScrollToEnd();
				}
			}
			else if (propertyName == ChartViewNaming.Autoscale)
			{
				if (_viewProperties.Autoscale)
				{
					Autoscale();
				}
			}
			else if (propertyName == ChartViewNaming.ScaleX)
			{
				if (_viewProperties != null)
				{
					// Copies the property into the controller only when it actually differs.
					if (Math.Abs(_controller.QuoteStub - _viewProperties.ScaleX) > double.Epsilon)
					{
						_controller.QuoteStub = _viewProperties.ScaleX;
					}
				}
			}
		}

		public void SetInstrument(Guid instrumentId)
		{
			// Switches instrument while keeping the current period and price type.
			SetInstrument(instrumentId, ViewModel.Period, ViewModel.PriceType);
		}

		public void SetInstrument(Guid instrumentId, Period period, PriceType priceType)
		{
			// The new instrument is looked up and announced through `InstrumentChanged` before the
			// view model switches, so handlers receive it while the model still shows the old
			// instrument.
			Instrument instrument = ViewModel.ChartManager.GetInstrumentProcessor(instrumentId).Instrument;

			OnInstrumentChanged(instrument);

			ViewModel.SetInstrument(instrumentId, period, priceType);
			Instrument newInstrument = ViewModel.ChartManager.GetInstrumentProcessor(ViewModel.InstrumentId).Instrument;

			// For example, an instrument with `PriceScale` 5 gives 1000000, while 4 or a missing
			// instrument gives 10000.
			_maxYZoomFactor = newInstrument != null && newInstrument.PriceScale == DefaultPriceScale ? 1000000 : 10000;
		}

		public event EventHandler<Instrument> InstrumentChanged;

		#region Управление  графиком

		/// <summary>
		/// Функция создает копию отображения графика.
		/// От оригинала она отличается свойствами масштабирования по умолчанию и цветовой схемой
		/// (черно-белая)
		/// </summary>
		public Bitmap IncreaseScale(System.Windows.Forms.Control control)
		{
			// Only `ChartRenderControl` is supported; any other control throws
			// `ArgumentException`.
			var chart = control as ChartRenderControl;
			if (chart != null)
			{
				// The control's scale and shift are saved so they can be restored after capture.
				double scale = chart.Controller.QuoteStub;
				double hShift = chart.Controller.SelectContext;

				// Halves this view's `QuoteStub`, then captures the control in the Default scheme
				// after autoscaling. The scheme, style and saved scale and shift are restored
				// before the bitmap is returned.
				_controller.ViewCondition(_controller.QuoteStub / 2);
				_controller.NavigateEditor();
				var style = chart.Style;
				chart.SetColorScheme(ThemeManager.ColorSchemeName.Default, 0);
				Autoscale();
				Bitmap bitmap = GuiHelper.GetBitmap(chart);
				chart.SetColorScheme(style.ColorSchemeName, 0);
				chart.Style = style;
				chart.Controller.QuoteStub = scale;
				chart.Controller.SelectContext = hShift;
				return bitmap;
			}
			throw new ArgumentException(@"Этот контрол не поддерживает данную операцию");
		}

		public void TryUpdateYShiftAndScale()
		{
			if (ViewManager != null)
			{
				// Refreshes only while the view manager is in autoscale mode.
				if (ViewManager.IsAutoscaleMode)
				{
					OnChartViewMustBeRefreshed();
				}
			}
		}

		public void ZoomIn()
		{
			// Finds the first rung at or above the current scale and takes the next rung up. For
			// example, 6 first meets 8 and becomes 13, while 144 stays 144. A scale above 144
			// matches no rung and is kept as is.
			double scale = GetAbsoluteXScale();
			int idx;
			for (idx = 0; idx < _zoomValues.Length; idx++)
			{
				if (scale <= _zoomValues[idx])
				{
					scale = idx < _zoomValues.Length - 1 ? _zoomValues[idx + 1] : _zoomValues[_zoomValues.Length - 1];
					break;
				}
			}
			ScaleGraph(scale, QuotesChart.GridStep.Width);
			// The same controller pair runs after every view-model property change, so zooming
			// updates the view the same way.
			_controller.SplitReference();
			_controller.NavigateEditor();
		}

		public void ZoomOut()
		{
			// Finds the first rung at or above the current scale and takes the rung below it. For
			// example, 6 meets 8 and becomes 5, while 1 stays 1.
			double scale = GetAbsoluteXScale();
			int idx;
			for (idx = 0; idx < _zoomValues.Length; idx++)
			{
				if (scale <= _zoomValues[idx])
				{
					scale = idx >= 1 ? _zoomValues[idx - 1] : _zoomValues[0];
					break;
				}
			}
			ScaleGraph(scale, QuotesChart.GridStep.Width);
			_controller.SplitReference();
			_controller.NavigateEditor();
		}

		public void ScrollToEnd()
		{
			// Clears the flag so positioning always runs again. It then refits if autoscale is on
			// or fitting has not yet succeeded.
			_isViewInitializationProcessed = false;
			ProcessViewInitialization();
			if (_viewProperties.Autoscale)
			{
				OnChartViewMustBeRefreshed();
			}
			else if (!_isAutoScaled)
			{
				OnChartViewMustBeRefreshed();
			}
		}

		public void ChangeXmlFile()
		{
			// Moves forward by one absolute scale step, for example 13 when `QuoteStub` times the
			// grid width rounds to 13.
			double delta = GetAbsoluteXScale();
			_controller.SelectContext += delta;
			_controller.ResolveDockingPane();
		}

		public void SplitIcon()
		{
			double delta = GetAbsoluteXScale();
			// Moves back one scale step, but only when that keeps `SelectContext` at or beyond
			// `EnableStore()`; otherwise nothing moves.
			if (_controller.SelectContext - delta >= _controller.EnableStore())
			{
				_controller.SelectContext -= delta;
				_controller.ResolveDockingPane();
			}
		}

		public void BatchBuildGroup()
		{
			double delta;
			if (_controller.Control != null)
			{
				Rect bounds = _controller.Control.BodyBounds;

				// A negative body height means there is no usable page, so nothing moves.
				if (bounds.Height < 0)
					return;
			}
			// A page is the render width minus the vertical ruler. For example, 800 − 60 = 740.
			delta = GetPageWidth();
			_controller.SelectContext += delta;
			_controller.ResolveDockingPane();
		}

		public void BatchBuildDatabase()
		{
			double delta = GetPageWidth();
			double startX = _controller.EnableStore();
			// Pages back but clamps at `EnableStore()`. For example, context 500 with page 740 and
			// start 0 ends at 0.
			if (_controller.SelectContext - delta >= startX)
			{
				_controller.SelectContext -= delta;
			}
			else
			{
				_controller.SelectContext = startX;
			}
			_controller.ResolveDockingPane();
		}

		private double GetAbsoluteXScale()
		{
			double quote = _controller.QuoteStub;
			// Rounded to a whole number so that it can match ladder rungs exactly. For example,
			// 0.5 × 14 = 7.
			double scale = Math.Round(quote * QuotesChart.GridStep.Width);
			return scale;
		}

		private double GetPageWidth()
		{
			Size size = RenderSize;
			return size.Width - VRulerWidth;
		}

		public void Autoscale()
		{
			// Clears the flag so the next fitting result decides afresh. Fitting runs only if
			// autoscale is on or the chart is in tick mode.
			_isAutoScaled = false;
			OnChartViewMustBeRefreshed();
		}

		public void EnableDisk()
		{
			_windowsFormsHost.Visibility = Visibility.Visible;
			// Shows the WinForms host and gives the chart control keyboard focus.
			_windowsFormsHost.Child.Focus();
		}

		public Point BuildActivator(Point point)
		{
			return _controller.ResolveDevice(point);
		}

		public Point IncreaseAssistant(Point point)
		{
			// Converts a chart-control point through the controller. Its Y is what drag, drop and
			// mouse-move code pass to the testing model as a price position.
			return _controller.DetachActivity(point);
		}

		internal void DeployProject(Cursor value)
		{
			// Does nothing while a WPF cursor is set on this view; `ListMemory` clears it again.
			if (this.Cursor != null)
				return;

			// Resize cursors set both the WinForms cursor and the matching WPF cursor, which
			// blocks further calls until `ListMemory` runs.
			if (value == System.Windows.Forms.Cursors.SizeNS)
			{
				if (this.Cursor != System.Windows.Input.Cursors.SizeNS)
				{
					QuotesChart.Cursor = value;
					WinFormsCursor = value;
					this.Cursor = System.Windows.Input.Cursors.SizeNS;
				}
				return;
			}
			if (value == System.Windows.Forms.Cursors.SizeWE)
			{
				if (this.Cursor != System.Windows.Input.Cursors.SizeWE)
				{
					QuotesChart.Cursor = value;
					WinFormsCursor = value;
					this.Cursor = System.Windows.Input.Cursors.SizeWE;
				}
				return;
			}
			if (value == System.Windows.Forms.Cursors.Cross)
			{
				// Uses the cached `_crossCursor` field rather than the lazy property, and leaves
				// `WinFormsCursor` unchanged.
				QuotesChart.Cursor = _crossCursor;
				return;
			}
			QuotesChart.Cursor = value;
			WinFormsCursor = value;
		}

		///<summary>Устанавливает масштабный коэффициент по оси X
		///<para>value - значение коэффициента</para>
		///<para>gridStep - размер шага сетки</para>
		///</summary>
		private void ScaleGraph(double value, double gridStep)
		{
			// `value` is an absolute scale. For example, 13 with grid step 5 gives `QuoteStub`
			// 2.6.
			_controller.ViewCondition(value / gridStep);
			UpdateZoomAvailability(value);
		}

		public void SetScale()
		{
			double quote = _controller.QuoteStub;
			// Keeps the absolute scale across a grid-step change. For example, `QuoteStub` 2 at
			// old width 5 is 10; with a new width of 10 it becomes 1.
			double oldScale = quote * _controller.SplitWindow.Width;
			_controller.SplitWindow = _viewModel.RenderItemMain.GridStep;

			double scale = oldScale;

			ScaleGraph(scale, QuotesChart.GridStep.Width);
		}

		private void ProcessViewInitialization()
		{
			// Needs a body with positive width and a view model. A false result from
			// `InsertMenuItem` leaves the flag false, so the next trigger retries.
			Rect bounds = BodyBounds;
			if (bounds.Width > 0)
			{
				if (ViewModel != null)
				{
					_isViewInitializationProcessed = _controller.InsertMenuItem(false);
				}
			}
		}

		private void BatchBuildProcess()
		{
			_controller.BuildPartition();
		}

		private void OnChartViewMustBeRefreshed()
		{
			// Because `&&` binds tighter, this runs when autoscale is on or the chart is in tick
			// mode. The `|=` keeps an earlier success.
			if (_viewProperties != null && _viewProperties.Autoscale || IsTickChartMode)
			{
				_isAutoScaled |= _controller.SplitTextFile(false);
			}
		}

		public void SetAsActive()
		{
			if (ViewManager != null)
			{
				ViewManager.ActiveChartView = this;
			}

			if (_viewModel != null)
			{
				_viewModel.SetAsActive();
			}
		}

		internal void ListStub(int first, int second)
		{
			// Reorders the two sections, then rebuilds the saved relative heights in the new
			// section order, sized to the current section count.
			QuotesChart.SortSolution(first, second);
			QuotesChart.ReRender();
			_viewProperties.SectionsRelativeHeights = new double[QuotesChart.Sections.Count];
			for (var i = 0; i < QuotesChart.Sections.Count; ++i)
			{
				_viewProperties.SectionsRelativeHeights[i] = QuotesChart.Sections[i].RelativeHeight;
			}
		}

		internal void ReplaceStub(bool isMarkerDrawn)
		{
			// Runs any pending positioning and fitting before the final render.
			MarkerLine = isMarkerDrawn;

			if (!_isViewInitializationProcessed)
			{
				ProcessViewInitialization();
			}
			if (!_isAutoScaled)
			{
				OnChartViewMustBeRefreshed();
			}
			QuotesChart.ReRender();
		}

		internal void ListMemory()
		{
			// The tool cursor wins. Failing that, a view-model cursor other than Default is used,
			// with Arrow shown as the SL/TP cursor. Otherwise the chart cursor is reset.
			Cursor requiredCursor = CloseDeployment();

			if (ViewModel != null
				&& ViewModel.Cursor != null
				&& ViewModel.Cursor != System.Windows.Forms.Cursors.Default
				&& requiredCursor == null)
			{
				if (ViewModel.Cursor == System.Windows.Forms.Cursors.Arrow)
				{
					QuotesChart.Cursor = SlTpCursor;
				}
				else
				{
					QuotesChart.Cursor = ViewModel.Cursor;
				}
			}
			else if (requiredCursor != null)
			{
				QuotesChart.Cursor = requiredCursor;
			}
			else
			{
				QuotesChart.ResetCursor();
			}

			// Clearing both cursors lets `DeployProject` set resize cursors again.
			this.Cursor = null;
			WinFormsCursor = null;
		}

		/// <summary>
		/// Возвращает требуемый текущий Cursor 
		/// </summary>
		public Cursor CloseDeployment()
		{
			// With a current tool, a trend line gets the cross cursor and any other tool its own
			// cursor, possibly null. Without one, selected tools are checked from last to first,
			// and the first `BaseTool` under the mouse with a cursor wins.
			if (ViewModel != null && ViewModel.CurrentTool != null)
			{
				var tool = ViewModel.CurrentTool;
				if (tool is TrendLine)
				{
					return CrossCursor;
				}
				if (tool.Cursor != null)
				{
					return tool.Cursor;
				}
			}
			else
			{
				if (ViewModel != null)
				{
					var drawingTools = ViewModel.SelectedTools.ToList();
					drawingTools.Reverse();
					foreach (IDrawingTool tool in drawingTools)
					{
						if (tool.Cursor != null)
						{
							var drawing = tool as BaseTool;
							if (drawing != null)
							{
								if (drawing.MouseDirectOver)
								{
									return drawing.Cursor;
								}
							}
						}
					}
				}
			}
			return null;
		}

		public void SetState(IViewState state)
		{
			// State can be read through `GetState` but not restored through this view.
			throw new NotSupportedException();
		}

		public IViewState GetState()
		{
			if (ViewProperties == null)
				return null;
			// Only `ActionTree` properties expose a state; any other kind yields null.
			var properties = ViewProperties as ActionTree;
			if (properties == null)
				return null;
			return properties.State;
		}

		public IChartView CloneView()
		{
			IChartViewModel model = ViewModel.CloneViewModel();
			// Marked as a clone so that its `Dispose` also disposes the cloned view model.
			var cView = new ChartView(model) { _createdByCloneView = true };
			cView.ChartControl.Width = ChartControl.Width;
			cView.ChartControl.Height = ChartControl.Height;
			return cView;
		}

		public Bitmap GetChartControlImage(int printableWidth, int printableHeight, ChartPrintScaleEnum scale, Rectangle? marginBounds = null)
		{
			// Stored in `_cloneView` because `GetControlImage` captures from that field. The 1:1
			// option goes through `IncreaseScale` on the clone; other options autoscale the clone
			// at printable size.
			IChartView cloneView = _cloneView = CloneView();

			cloneView.ChartControl.Width = printableWidth;
			cloneView.ChartControl.Height = printableHeight;
			if (scale == ChartPrintScaleEnum.OneTwoOne)
			{
				return cloneView.IncreaseScale(cloneView.ChartControl);
			}
			cloneView.Autoscale();
			return GetControlImage();
		}

		public Task PrepareCloneView(int printableWidth, int printableHeight)
		{
			_cloneView = CloneView();
			// The task is waited on at once, so callers get an already finished task. For testing
			// charts it waits for more rates when the loaded range does not cover the clone's
			// visible bars, unless the view manager is a `ChartViewManager`.
			Task task = Task.Factory.StartNew(() =>
			{
				var testingVm = ViewModel as TestingChartVm;
				if (testingVm != null)
				{
					testingVm.EventManager.ShowPane<TesterRatesLoadedMessage>(OnRatesLoaded);
				}
				_cloneView.ChartControl.Width = printableWidth;
				_cloneView.ChartControl.Height = printableHeight;
				_cloneView.Autoscale();
				IBarSeries rates = ((TestingChartVm)ViewModel).Rates.BarSeries;
				// Turns the clone's visible time range into bar indices clamped to the series'
				// maximum range.
				int minIdx = GetMinBarIndex(((ChartView)_cloneView).Controller.ClearOutline.Min, rates);
				int maxIdx = GetMaxBarIndex(((ChartView)_cloneView).Controller.ClearOutline.Max, rates);
				var clientRange = new IndexRange(minIdx, maxIdx);
				var isMultiCharts = ViewManager is ChartViewManager;

				if (testingVm != null)
				{
					if (!((ISeries<Bar>)rates).Range.IsIncludes(clientRange) && !isMultiCharts)
					{
						_resetEvent.WaitOne();
					}
				}
			});
			task.Wait();
			return task;
		}

		public Bitmap GetControlImage()
		{
			// Requires `_cloneView` to be set by `GetChartControlImage` or `PrepareCloneView`. The
			// capture uses the Default scheme, and the scheme and style are then restored.
			IChartControl control = (IChartControl)_cloneView.ChartControl;
			var style = control.Style;
			control.SetColorScheme(ThemeManager.ColorSchemeName.Default, 0);
			_cloneView.ChartControl.Invalidate(true);
			Bitmap bitmap = GuiHelper.GetBitmap(_cloneView.ChartControl);
			control.SetColorScheme(style.ColorSchemeName, 0);
			control.Style = style;
			return bitmap;
		}

		private int GetMinBarIndex(double time, IBarSeries rates)
		{
			// Converts a time into a bar index for the current period and raises it to the series'
			// first index if needed.
			int minIdx = global::Client.Chart.ChartScaleConverter.ReduceAssistant(time, ViewModel.Period);
			if (minIdx < rates.MaxRange.From)
			{
				minIdx = rates.MaxRange.From;
			}
			return minIdx;
		}

		private int GetMaxBarIndex(double time, IBarSeries rates)
		{
			// Adds one so the bar at `time` is included. A NaN maximum means unbounded. For
			// example, a range of 100..500 with index 600 gives 601, clamped to 500.
			int maxIdx = global::Client.Chart.ChartScaleConverter.ReduceAssistant(time, ViewModel.Period) + 1;
			if (double.IsNaN(_controller.ClearOutline.Max))
			{
				maxIdx = int.MaxValue;
			}
			if (maxIdx > rates.MaxRange.To)
			{
				IndexRange range = rates.MaxRange;
				maxIdx = range.To;
			}
			if (maxIdx < rates.MaxRange.From)
			{
				maxIdx = rates.MaxRange.From;
			}
			return maxIdx;
		}

		private void OnRatesLoaded(TesterRatesLoadedMessage args)
		{
			// Messages for other instruments are ignored. A match releases the waiting task and
			// unsubscribes, so the wait is released once.
			if (args.InstrumentId != ViewModel.InstrumentId)
				return;
			_resetEvent.Set();
			var item = ViewModel as TestingChartVm;
			if (item != null)
			{
				item.EventManager.ResolveAddin<TesterRatesLoadedMessage>(OnRatesLoaded);
			}
		}
		#endregion

		public AtsStateIndicator CreateAtsStateIndicator()
		{
			// The indicator is 18×21 and sits `XAtsIndicatorOffset` pixels left of the chart's
			// right edge and `YAtsIndicatorOffset` below its top.
			var atsStateIndicator = new AtsStateIndicator { Width = 18, Height = 21 };
			_atsStateIndicatorHost = new ElementHost
									{
										Width = 18,
										Height = 21,
										Visible = true,
										Child = atsStateIndicator,
										Location = new System.Drawing.Point(QuotesChart.Width - XAtsIndicatorOffset, QuotesChart.Top + YAtsIndicatorOffset)
									};
			// The handler is removed before being re-added, so repeated calls leave one
			// subscription. `Clear` drops any earlier indicator host.
			QuotesChart.SizeChanged -= ChartControlOnSizeChanged;
			_windowsFormsHost.Child.Controls.Clear();
			_windowsFormsHost.Child.Controls.Add(_atsStateIndicatorHost);
			QuotesChart.SizeChanged += ChartControlOnSizeChanged;
			return atsStateIndicator;
		}

		private void InstrumentPopupOnClick(object sender, RoutedEventArgs e)
		{
			// Disables the context menu while the instrument popup is used.
			if (ContextMenu != null)
				ContextMenuService.SetIsEnabled(ContextMenu, false);
		}

		private void OnForceRefresh()
		{
			if (Config.IsExpertMode)
			{
				// In expert mode the refresh is queued on the dispatcher. Otherwise the chart is
				// only invalidated for the next paint.
				Dispatcher.BeginInvoke(new System.Action(QuotesChart.Refresh));
			}
			else
			{
				QuotesChart.Invalidate();
			}
		}

		public void Dispose()
		{
			// The `Disposed` flag makes repeated calls no-ops.
			if (Disposed)
			{
				return;
			}
			Disposed = true;
			ExToolTipService.SetContext(this, _extooltipService);
			if (_viewProperties != null)
			{
				_viewProperties.PropertyChanged -= ViewPropertiesOnPropertyChanged;
			}
			WinFormsCursor = null;
			QuotesChart.SizeChanged -= ChartControlOnSizeChanged;
			QuotesChart.Dispose();
			if (_crossCursor != null)
			{
				_crossCursor.Dispose();
			}
			_windowsFormsHost.Dispose();
			QuotesChart.MouseLeave -= OnMouseLeave;
			_controller.Dispose();

			if (ViewModel != null)
			{
				ViewModel.OnForceRefresh -= OnForceRefresh;
				// Only a cloned view owns its view model, so only that model is disposed here.
				if (_createdByCloneView)
				{
					ViewModel.Dispose();
				}
			}
			// Goes through the setter, which unsubscribes the model's events and skips all setup
			// for null.
			ViewModel = null;
		}

		private void ViewModelRenderItemUpdated(object sender, PropertyChangedEventArgs e)
		{
			// An empty property name is treated as "everything changed", so the cursor is
			// re-chosen.
			if (e.PropertyName == "Cursor" || string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "ToolCursor")
			{
				ListMemory();
			}

			if (e.PropertyName == ChartViewNaming.Autoscale && _viewProperties != null && _viewProperties.Autoscale)
			{
				Autoscale();
			}

			if (e.PropertyName == ChartViewNaming.IsTickChartMode)
			{
				if (_viewProperties != null)
				{
					// Toggling tick mode without autoscale clears the flag and calls
					// `SplitTextFile` directly. This bypasses the autoscale and tick-mode check in
					// `OnChartViewMustBeRefreshed`.
					if (!_viewProperties.Autoscale)
					{
						_isAutoScaled = false;
						_isAutoScaled |= _controller.SplitTextFile(false);
					}
				}
			}
			if (e.PropertyName == ChartViewNaming.Name && _viewModel != null && _viewProperties != null)
			{
				_viewProperties.Caption = _viewModel.Name;
				// A different grid step width means the scale must be re-expressed against it to
				// keep the same absolute zoom.
				if (_viewModel.RenderItemMain.GridStep.Width != _controller.SplitWindow.Width)
				{
					SetScale();
				}
				if (!_isViewInitializationProcessed)
				{
					ProcessViewInitialization();
				}
				else
				{
					_controller.BuildPartition();
				}
				if (_viewProperties.Autoscroll)
				{
					ScrollToEnd();
				}
				if (!_isAutoScaled)
				{
					OnChartViewMustBeRefreshed();
				}
			}
			// The general refresh skips `BeamMemory` changes and waits while the controller
			// reports the left button pressed.
			if (!_isAutoScaled || IsTickChartMode || _viewProperties != null && _viewProperties.Autoscale)
			{
				if (e.PropertyName != MouseState.BeamMemory)
				{
					if (!_controller.IsLeftButtonPresed)
					{
						OnChartViewMustBeRefreshed();
					}
				}
			}
			if (e.PropertyName == "GridSize" && !_isAutoScaled)
			{
				OnChartViewMustBeRefreshed();
			}
			if (e.PropertyName == "SelectionFill" || e.PropertyName == "SelectionLine")
			{
				// Changing the selection fill or line clears the flag so that the next refresh
				// refits.
				_isAutoScaled = false;
			}

			// Every property change ends with this controller pair and both tooltip updates.
			_controller.SplitReference();
			_controller.NavigateEditor();
			UpdatePositionTooltip(e.PropertyName);
			UpdateBarTooltip(e.PropertyName);
		}

		private void OnMouseUpChartControl(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SetAsActive();
		}

		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			var testingVm = _viewModel as TestingChartVm;
			if (testingVm != null)
			{
				// On testing charts, the chart value under the pointer is passed to the model
				// while the controller's `HideAssembly` is false.
				if (!_controller.HideAssembly)
				{
					Point location = _controller.DetachActivity(new Point(mouseEventArgs.X, mouseEventArgs.Y));
					testingVm.ExtractPackage(location.Y, false);
				}
			}
		}

		private void ViewModelRatesDataAppeneded(object sender, EventArgs e)
		{
			// With autoscroll, the view is repositioned first. It then refits when needed, or
			// calls `SaveQueue` when already fitted.
			if (_viewProperties.Autoscroll)
			{
				ProcessViewInitialization();
				if (_viewProperties.Autoscale)
				{
					OnChartViewMustBeRefreshed();
					return;
				}
				if (!_isAutoScaled)
				{
					OnChartViewMustBeRefreshed();
					return;
				}
				_controller.SaveQueue(false);
				return;
			}
			if (!_isViewInitializationProcessed)
			{
				ProcessViewInitialization();
			}
			else
			{
				// A view whose context is within 1e-5 of `EnableStore()` is re-positioned instead
				// of only rebuilt. For example, 100 against 100.000001 differs by 1e-6.
				var rightTooNarrow = !(Math.Abs(_controller.EnableStore() - _controller.SelectContext) > 1e-05);
				if (rightTooNarrow)
				{
					ProcessViewInitialization();
					_controller.SaveQueue(false);
				}
				else
				{
					BatchBuildProcess();
				}
			}
			if (!_isAutoScaled)
			{
				OnChartViewMustBeRefreshed();
			}
		}

		private void ChartControlOnSizeChanged(object sender, EventArgs e)
		{
			// Does nothing until the indicator exists and is still among the chart's controls. It
			// then keeps the indicator at the fixed offset from the right edge.
			if (_atsStateIndicatorHost == null)
			{
				return;
			}
			var index = _windowsFormsHost.Child.Controls.IndexOf(_atsStateIndicatorHost);
			if (index < 0)
			{
				return;
			}
			int x = QuotesChart.Width - XAtsIndicatorOffset;
			int y = QuotesChart.Top + YAtsIndicatorOffset;
			_windowsFormsHost.Child.Controls[index].Location = new System.Drawing.Point(x, y);
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);
			// `_viewProperties` is never null here, because the constructor rejects null. A resize
			// may give the body its first positive width, which lets pending positioning succeed.
			if (_viewProperties.Autoscroll)
			{
				ScrollToEnd();
			}
			if (!_isViewInitializationProcessed)
			{
				ProcessViewInitialization();
			}
			if (!_isAutoScaled || _viewProperties.Autoscale)
			{
				OnChartViewMustBeRefreshed();
			}
		}

		private void OnInstrumentChanged(Instrument instrument)
		{
			EventHandler<Instrument> handler = InstrumentChanged;
			if (handler != null)
			{
				handler(this, instrument);
			}
		}

		private bool TryAttachTool(DragDTO dragData, System.Windows.Forms.DragEventArgs args, bool logDisposed = false)
		{
			// Works only on testing charts and only inside the chart body. The point is shifted to
			// the preview's centre. A first parameter of "SL" or "TP" selects stop loss or take
			// profit; anything else selects the open price.
			var tvm = _viewModel as TestingChartVm;
			if (tvm != null)
			{
				Point rawLocation = PointFromScreen(new Point(args.X, args.Y));
				Rectangle body = QuotesChart.BodyRectangle;
				if (body.Contains((int)rawLocation.X, (int)rawLocation.Y))
				{
					CalcCenterOffset(ref rawLocation);
					var position = PositionParameter.OpenPrice;
					if (dragData.Parametrs[0] == "SL")
					{
						position = PositionParameter.StopLoss;
					}
					if (dragData.Parametrs[0] == "TP")
					{
						position = PositionParameter.TakeProfit;
					}
					// Returns the model's verdict. `logDisposed` is true from drag-over and false
					// on drop.
					return tvm.AttachImage(_controller.DetachActivity(rawLocation).Y, dragData.Id, position, logDisposed);
				}
			}
			return false;
		}

		private void OnDragOverChartControl(object sender, System.Windows.Forms.DragEventArgs e)
		{
			IChart chart = ViewModel.ChartModel;
			// Drags without a `DragDTO` or over a chart with no model are ignored.
			if (!e.Data.GetDataPresent(typeof(DragDTO)) || chart == null)
			{
				return;
			}

			var values = (DragDTO)e.Data.GetData(typeof(DragDTO));
			if (values.Type == typeof(IndicatorInfo))
			{
				IndicatorInfo indicatorInfo;
				IndicatorVm[] existingIndicators;

				e.Effect = System.Windows.Forms.DragDropEffects.Move;

				indicatorInfo = ((ViewModelBase<IndicatorInfo>)ViewModel.IndicatorsManager.GetIndicator(values.Id)).Model;
				// `Guid.Empty` means the pointer is over the main price area. The existing count
				// then covers indicators on that area.
				Guid id = GetSectionIdAt(e.Y);
				existingIndicators = ViewModel.Indicators.Where(_ => _.IndicatorModel.SectionId == id).ToArray();
				if (id != Guid.Empty)
				{
					// A separate section accepts only separate-window indicators, and only while
					// it holds fewer than 10.
					if ((indicatorInfo.Location & IndicatorLocation.SeparateWindow) != IndicatorLocation.SeparateWindow)
					{
						Mouse.SetCursor(System.Windows.Input.Cursors.No);
						return;
					}
					if (existingIndicators.Length >= 10)
					{
						Mouse.SetCursor(System.Windows.Input.Cursors.No);
						return;
					}
					Mouse.SetCursor(ThemeCursors.ClosedHand);
					return;
				}
				if ((indicatorInfo.Location & IndicatorLocation.Chart) == IndicatorLocation.Chart && existingIndicators.Length < 10)
				{
					Mouse.SetCursor(ThemeCursors.ClosedHand);
					return;
				}
				if ((indicatorInfo.Location & IndicatorLocation.SeparateWindow) == IndicatorLocation.SeparateWindow)
				{
					// Over the main area, a separate-window-only indicator is allowed while fewer
					// than 4 distinct separate sections exist. For example, with 4 it gets the No
					// cursor.
					int separateSectionsCount = ViewModel.Indicators.Where(_ => _.IndicatorModel.SectionId != Guid.Empty).Select(_ => _.IndicatorModel.SectionId).Distinct().Count();
					if (separateSectionsCount < 4)
					{
						Mouse.SetCursor(ThemeCursors.ClosedHand);
						return;
					}
				}
				Mouse.SetCursor(System.Windows.Input.Cursors.No);
			}
			else if (values.Type == typeof(ClientInstrument))
			{
				e.Effect = System.Windows.Forms.DragDropEffects.Move;
				Mouse.SetCursor(ThemeCursors.ClosedHand);
			}
			else if (values.Type == typeof(ClientPosition) || values.Type == typeof(TextFileScopeFunctionType))
			{
				e.Effect = System.Windows.Forms.DragDropEffects.Move;
				bool value = TryAttachTool(values, e, true);
				Mouse.SetCursor(value ? ThemeCursors.ClosedHand : System.Windows.Input.Cursors.No);
			}
			else if (values.Type == typeof(BinaryTreeViewItem))
			{
				if (values.Data is ITestingContext)
				{
					var model = (ITestingContext)values.Data;
					bool value = CommandExecutionExtensions.ConnectBookmark(model.AddToSessionCommand);
					e.Effect = value ? System.Windows.Forms.DragDropEffects.Move : System.Windows.Forms.DragDropEffects.None;
					Mouse.SetCursor(value ? ThemeCursors.ClosedHand : System.Windows.Input.Cursors.No);
					return;
				}
			}
			// Not chained with `else`. A testing context returns above, so only program-management
			// items are handled here.
			if (values.Type == typeof(BinaryTreeViewItem))
			{
				if (values.Data is IProgramManagementContext)
				{
					var model = (IProgramManagementContext)values.Data;
					bool value = CommandExecutionExtensions.ConnectBookmark(model.AddToExecutionCommand);
					e.Effect = value ? System.Windows.Forms.DragDropEffects.Move : System.Windows.Forms.DragDropEffects.None;
					Mouse.SetCursor(value ? ThemeCursors.ClosedHand : System.Windows.Input.Cursors.No);
				}
			}
		}

		private void OnDragDropChartControl(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(DragDTO)))
			{
				return;
			}

			var values = (DragDTO)e.Data.GetData(typeof(DragDTO));
			// The effect starts as None. It becomes Move only when a branch completes; a failed
			// attach returns with None.
			e.Effect = System.Windows.Forms.DragDropEffects.None;
			DragablePreviewHelper.OnClose(sender, null);
			if (values.Type == typeof(IndicatorInfo))
			{
				Guid existingIndicatorId = GetSectionIdAt(e.Y);
				// The indicator goes to the section under the pointer, or to the main area for
				// `Guid.Empty`.
				ViewModel.AddIndicator(values.Id, existingIndicatorId, false);
			}
			else if (values.Type == typeof(ClientInstrument))
			{
				ScrollToEnd();
				SetInstrument(values.Id);
			}
			else if (values.Type == typeof(ClientPosition) || values.Type == typeof(TextFileScopeFunctionType))
			{
				var tvm = ViewModel as TestingChartVm;
				if (tvm != null)
				{
					Point location = PointFromScreen(new Point(e.X, e.Y));
					CalcCenterOffset(ref location);
					// The pointer's chart value is passed to the testing model before the attach
					// attempt.
					tvm.ExtractPackage(_controller.DetachActivity(location).Y, false);
				}

				if (!TryAttachTool(values, e, false))
				{
					return;
				}
			}
			else if (values.Type == typeof(BinaryTreeViewItem) && values.Data is ITestingContext)
			{
				var model = (ITestingContext)values.Data;
				CommandExecutionExtensions.SplitAddin(model.AddToSessionCommand, null);
			}
			else if (values.Type == typeof(BinaryTreeViewItem))
			{
				if (values.Data is IProgramManagementContext)
				{
					var model = (IProgramManagementContext)values.Data;
					CommandExecutionExtensions.SplitAddin(model.AddToExecutionCommand, null);
				}
			}
			e.Effect = System.Windows.Forms.DragDropEffects.Move;
		}

		private void OnDragOverEmptySpace(object sender, DragEventArgs e)
		{
			IChart chart = ViewModel.ChartModel;
			if (!e.Data.GetDataPresent(typeof(DragDTO)) || chart == null)
			{
				return;
			}
			// Any `DragDTO` gets Move over empty space, but only instruments change the cursor
			// and, on drop, the chart.
			e.Effects = DragDropEffects.Move;
			var values = e.Data.GetData(typeof(DragDTO)) as DragDTO;
			if (values.Type == typeof(ClientInstrument))
			{
				Mouse.SetCursor(ThemeCursors.ClosedHand);
			}
		}

		private void OnDragDropEmptySpace(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(DragDTO)))
			{
				return;
			}
			var values = e.Data.GetData(typeof(DragDTO)) as DragDTO;
			e.Effects = DragDropEffects.None;
			if (values.Type == typeof(ClientInstrument))
			{
				// Here the instrument is set before scrolling to the end; a drop on the chart does
				// the reverse.
				SetInstrument(values.Id);
				ScrollToEnd();
			}
		}

		private static void CalcCenterOffset(ref Point location)
		{
			// Moves Y from the pointer to the centre of the drag preview. For example, Y 300,
			// pointer offset 5 and height 40 give 315.
			location.Y = location.Y - DragablePreviewHelper.MousePosition.Y + DragablePreviewHelper.Height / 2d;
		}

		private Guid GetSectionIdAt(int y)
		{
			// `y` is made relative to the host's top in main-window coordinates. Sections are
			// scanned bottom-up, and the first with `UnregisterWindow` above the point wins; none
			// gives `Guid.Empty`.
			Point origin = _windowsFormsHost.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));
			double src = y - origin.Y;
			for (int i = QuotesChart.Sections.Count - 1; i >= 0; i--)
			{
				ChartControlSection quoteSection = QuotesChart.Sections[i];
				if (quoteSection.UnregisterWindow < src)
				{
					return quoteSection.RenderSection.Id;
				}
			}
			return Guid.Empty;
		}

		private void UpdateBarTooltip(string propertyName)
		{
			// Only `BeamMemory` and `CopyContext` changes matter. The tooltip shows while the
			// price is within the bar's low and high. For example, low 1.10, high 1.12 and price
			// 1.125 hide it.
			if (propertyName != MouseState.BeamMemory && propertyName != MouseState.CopyContext)
				return;

			if (ViewModel.BarUnderMouse != null)
			{
				if (ViewModel.PriceUnderMouse <= ViewModel.BarUnderMouse.High &&
					ViewModel.PriceUnderMouse >= ViewModel.BarUnderMouse.Low)
				{
					// A different bar replaces the tooltip; the same bar leaves it unchanged.
					if (_tooltipBar != ViewModel.BarUnderMouse)
					{
						if (_tooltipBar != null)
						{
							HideBarTooltip();
						}

						_tooltipBar = ViewModel.BarUnderMouse;

						ShowBarTooltip();
					}
					return;
				}
			}
			if (_tooltipBar != null)
			{
				_tooltipBar = null;
				HideBarTooltip();
			}
		}

		private void UpdatePositionTooltip(string propertyName)
		{
			if (propertyName != MouseState.BeamMemory)
				return;

			if (ViewModel.PositionUnderMouse != null)
			{
				// The tooltip is keyed by position id, so moving within one position does not
				// reshow it.
				if (_tooltipPositionId != ViewModel.PositionUnderMouse.PositionId)
				{
					if (_tooltipPositionId != Guid.Empty)
					{
						HidePositionTooltip();
					}
					_tooltipPositionId = ViewModel.PositionUnderMouse.PositionId;
					ShowPositionTooltip();
				}
			}
			else
			{
				if (_tooltipPositionId != Guid.Empty)
				{
					HidePositionTooltip();
					_tooltipPositionId = Guid.Empty;
				}
			}
		}

		private void ShowBarTooltip()
		{
			int priceScale = ViewModel.ChartManager.GetInstrumentProcessor(ViewModel.InstrumentId).Instrument.PriceScale;

			var tooltip = new CachedOhlcTooltip(ViewModel.BarUnderMouse, priceScale);

			_extooltipService.Content = tooltip;
			_extooltipService.Show(false);
		}

		private void HideBarTooltip()
		{
			_extooltipService.Hide();
		}

		private void ShowPositionTooltip()
		{
			// Shown only when the view manager displays history or open positions.
			if (ViewManager == null)
				return;
			if (!ViewManager.IsShowHistoryPositions && !ViewManager.IsShowOpenPositions)
				return;

			Bar bar = ViewModel.BarUnderMouse;
			ChartPositionInfo pos = ViewModel.PositionUnderMouse;

			if (bar == null || pos == null)
				return;

			bool? isSLBarIncluded = null;

			int priceScale = ViewModel.ChartManager.GetInstrumentProcessor(ViewModel.InstrumentId).Instrument.PriceScale;

			DateTime stopTime = ViewModel.Period.BarTime(pos.OpenTime);
			DateTime takeTime = ViewModel.Period.BarTime(pos.CloseTime);

			// The bar holding the open time gives the stop-loss tooltip and the bar holding the
			// close time the take-profit one. When both fall on one bar, the price closer to the
			// open price picks stop loss; a tie or any other bar picks take profit.
			if (bar.Time == stopTime || bar.Time == takeTime)
			{
				if (stopTime != takeTime)
				{
					isSLBarIncluded = bar.Time == stopTime;
				}
				else
				{
					double price = ViewModel.PriceUnderMouse;
					double slDist = Math.Abs(pos.OpenPrice - price);
					double tpDist = Math.Abs(pos.ClosePrice - price);
					isSLBarIncluded = slDist < tpDist;
				}
			}
			if (isSLBarIncluded.HasValue && isSLBarIncluded.Value)
			{
				_extooltipService.Content = new StopLossTooltip(pos, priceScale);
			}
			else if (isSLBarIncluded.HasValue && !isSLBarIncluded.Value)
			{
				_extooltipService.Content = new TakeProfitTooltip(pos, priceScale);
			}
			else
			{
				_extooltipService.Content = new TakeProfitTooltip(pos, priceScale);
			}

			// Unlike the bar tooltip, this one is tied to the chart control and shown with `true`.
			_extooltipService.Control = ChartControl;
			_extooltipService.Show(true);
		}

		private void HidePositionTooltip()
		{
			_extooltipService.Hide();
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			// Any tooltip, bar or position, closes when the pointer leaves the chart.
			_extooltipService.Hide();
		}
	}
}
