/*
 * Keeps the vertical scale of one chart section in step with the max/min scale settings of the
 * indicators drawn in it. The section has a main block, a separate value-axis block, and one block
 * per header item. The constructor builds the blocks, ties them to the shared synchronizer's
 * horizontal origin and rate events, and, for indicators whose levels tab is visible, subscribes
 * to their scale and scaling-enabled events. On a block's logAvailable, ApplyInitialScale seeds
 * the indicator's initial max/min from the autoscaled range, or applies the stored limits, and
 * then unhooks itself; UpdateInitialScale keeps those values current afterwards. User edits to
 * max/min pin a block's range through SetRange and ApplyRange, the axis block copies the main
 * block's YRate and OriginY, and two timers re-fit the main block on the UI context until its
 * range settles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using Model;
using Timer = System.Timers.Timer;
using System.Diagnostics.CodeAnalysis;

namespace Client.Chart
{
	/// <summary>
	/// Blocks[i] always belongs to RenderSection.RenderItemHeaders[i]; FindBlock,
	/// ApplyInitialScale, UpdateInitialScale and OnInstrumentChanged all index one list by the
	/// other. Dispose also disposes the synchronizer handed to the constructor.
	/// </summary>
	internal sealed class ChartControlSection : IDisposable
	{
		/// <summary>
		/// Interval of both timers, in milliseconds.
		/// </summary>
		private const int _delay = 50;

		private readonly ChartRenderControl _renderControl;
		private readonly BitmapEventArgs _synchronizer;

		private readonly Timer _resetTimer = new Timer();
		private readonly Timer _resetDelayTimer = new Timer();
		private bool _isDisposed;
		private int _posRouted;

		/// <summary>
		/// Snapshot of CurrentBottom and CurrentTop, taken when the reset delay timer starts; both
		/// are zeroed again when that timer stops after the range has moved.
		/// </summary>
		private double _upToMaximum;
		private double _downToMinimum;
		private ChartRenderSection _viewport;
		private double _headerHeight;
		private ChartRenderBlock _positionBlock;
		private ChartRenderBlock _inputBlock;
		private bool _isMaximumView;
		private bool _isMinimumView;
		/// <summary>
		/// Autoscaled min (Top) and max (Bottom) captured by ApplyInitialScale and
		/// UpdateInitialScale; they are restored when the user switches a min or max limit off.
		/// Throughout, VisibleLogicRect.Bottom serves as the maximum and Top as the minimum.
		/// </summary>
		private double _tempDownLimit;
		private double _tempUpLimit;
		/// <summary>
		/// Last known main-block range; both equal to zero means no range has been established yet,
		/// which makes ApplyRange start the reset timer.
		/// </summary>
		private double _downIntersection;
		private double _upIntersection;
		private IList<ChartRenderBlock> _models;
		private bool _existEditor;
		/// <summary>
		/// Starts true, so UpdateInitialScale does nothing until OnScaleModeChanged passes false.
		/// </summary>
		private bool _skipPage = true;
		private readonly IndicatorVm _indicator;
		/// <summary>
		/// Captured in the constructor so that RunOnUi can marshal System.Timers callbacks, which
		/// arrive on pool threads, back to this context.
		/// </summary>
		private readonly System.Threading.SynchronizationContext _uiContext;

		// ***************************

		public ChartControlSection(
							ChartRenderControl renderControl,
							BitmapEventArgs synchronizer,
							ChartRenderSection viewport,
							double panelWidth)
		{
			_renderControl = renderControl;
			_synchronizer = synchronizer;
			_uiContext = System.Threading.SynchronizationContext.Current;
			Blocks = new List<ChartRenderBlock>();
			RenderSection = viewport;
			RelativeHeight = panelWidth;

			// *** Main Segment Block ***
			MainRenderBlock = new ChartRenderBlock(renderControl, viewport.Id);
			AxisRenderBlock = new ChartRenderBlock(renderControl, viewport.Id);
			MainRenderBlock.IsDynamicDisplay = true;

			MainRenderBlock.RenderContext = viewport.RenderItemMain;
			AxisRenderBlock.RenderContext = viewport.RenderItemVAxis;

			// Every block follows the shared horizontal origin and rate, so all blocks scroll
			// together.
			synchronizer.logInstance += MainRenderBlock.OnOriginXChanged;
			synchronizer.handlerDisposed += MainRenderBlock.OnXRateChanged;
			synchronizer.dataHeader += OnScaleModeChanged;
			// After each main-block update, the axis block copies its vertical rate and origin.
			MainRenderBlock.logAvailable += SyncAxisBlock;
			MainRenderBlock.ApplyScroll(synchronizer);

			// _indicator is set only when the main render item is a BuilderFactory; otherwise it
			// stays null and Tolerance falls back to 1.
			_indicator = RenderSection.RenderItemMain as BuilderFactory == null
								? null
								: ((BuilderFactory)RenderSection.RenderItemMain).Indicator;
			if (_indicator != null && _indicator.IsLevelsTabVisible)
			{
				_indicator.MaxScaleChanged += OnMaxScaleChanged;
				_indicator.MinScaleChanged += OnMinScaleChanged;
				_indicator.MaxScalingEnabledChanged += OnMaxScalingEnabledChanged;
				_indicator.MinScalingEnabledChanged += OnMinScalingEnabledChanged;
				// ApplyInitialScale is added before UpdateInitialScale, so on the same
				// logAvailable it runs first; it removes itself after its first successful run.
				MainRenderBlock.logAvailable += ApplyInitialScale;
				MainRenderBlock.logAvailable += UpdateInitialScale;
				_synchronizer.idCache += OnDataBound;
				_synchronizer.Control.InstrumentChanged += OnInstrumentChanged;
			}

			// *** Others Segment Blocks ***
			foreach (var segmentViewModel in viewport.RenderItemHeaders)
			{
				// Items that are not a ReferenceService still get a block, which keeps Blocks
				// aligned with RenderItemHeaders.
				var segmentModel = segmentViewModel as ReferenceService;
				var block = new ChartRenderBlock(renderControl, viewport.Id) { IsDynamicDisplay = true, RenderContext = segmentViewModel };
				synchronizer.logInstance += block.OnOriginXChanged;
				synchronizer.handlerDisposed += block.OnXRateChanged;
				block.ApplyScroll(synchronizer);
				if (segmentModel != null &&
					segmentModel.Indicator != null)
				{
					var indic = segmentModel.Indicator;
					if (indic.IsLevelsTabVisible)
					{
						SubscribeIndicator(indic, block);
					}
				}
				Blocks.Add(block);
			}

			// PropertyChanged drives both the IsShowed recalculation and the delayed re-fit in
			// OnIndicatorPropertyChanged.
			if (MainRenderBlock.RenderContext as ReferenceService != null)
			{
				var serie = ((ReferenceService)MainRenderBlock.RenderContext).Indicator;
				serie.PropertyChanged += OnIndicatorPropertyChanged;
			}
			foreach (var serieItem in Blocks)
			{
				if (serieItem.RenderContext as ReferenceService == null)
				{
					continue;
				}
				var model = ((ReferenceService)serieItem.RenderContext).Indicator;
				if (model != null)
					model.PropertyChanged += OnIndicatorPropertyChanged;
			}
			// Only initializes IsShowed; the returned flip flag is not needed here.
			UpdateIsShowed();
		}

		// ***************************

		public ChartRenderSection RenderSection
		{
			get { return _viewport; }
			private set { _viewport = value; }
		}

		public double RelativeHeight
		{
			get { return _headerHeight; }
			set { _headerHeight = value; }
		}

		/// <summary>
		/// Values of zero or below are replaced by the render control's body right edge; for
		/// example, setting 0 stores BodyRectangle.Right, while setting 120 stores 120.
		/// </summary>
		public int UnregisterWindow
		{
			get { return _posRouted; }
			set
			{
				_posRouted = (value > 0)
								? value
								: _renderControl.BodyRectangle.Right;
			}
		}

		/// <summary>
		/// View port for primary viewport model
		/// </summary>
		public ChartRenderBlock MainRenderBlock
		{
			get { return _positionBlock; }
			private set { _positionBlock = value; }
		}

		/// <summary>
		/// View port for seperating value axes
		/// </summary>
		public ChartRenderBlock AxisRenderBlock
		{
			get { return _inputBlock; }
			private set { _inputBlock = value; }
		}

		public bool IsMaxScaleEnabled
		{
			get { return _isMaximumView; }
			private set { _isMaximumView = value; }
		}

		public bool IsMinScaleEnabled
		{
			get { return _isMinimumView; }
			private set { _isMinimumView = value; }
		}

		private double TempDownLimit
		{
			get { return _tempDownLimit; }
		}

		private double TempUpLimit
		{
			get { return _tempUpLimit; }
		}

		private double CurrentBottom
		{
			get { return _downIntersection; }
			set { _downIntersection = value; }
		}

		private double CurrentTop
		{
			get { return _upIntersection; }
			set { _upIntersection = value; }
		}

		public IList<ChartRenderBlock> Blocks
		{
			get { return _models; }
			private set { _models = value; }
		}

		public bool IsShowed
		{
			get { return _existEditor; }
			private set { _existEditor = value; }
		}

		/// <summary>
		/// Threshold for the "not changed" comparisons: 10 to the minus precision, so a precision
		/// of 2 gives 0.01. Without an indicator it is 1.
		/// </summary>
		private double Tolerance
		{
			get
			{
				return _indicator == null
						? 1
						: Math.Pow(10, -_indicator.IndicatorModel.Info.Precision);
			}
		}

		// ***************************

		private void UpdateInitialScale(object block, EventArgs src)
		{
			// Does nothing while the synchronizer's scale mode flag is set or while either limit
			// is pinned by the user, because then the range belongs to the user.
			if (_skipPage)
				return;
			if (IsMinScaleEnabled || IsMaxScaleEnabled)
				return;

			AxisRenderBlock.CoordinateConverter.YRate = MainRenderBlock.CoordinateConverter.YRate;
			AxisRenderBlock.CoordinateConverter.OriginY = MainRenderBlock.CoordinateConverter.OriginY;

			var b = (ChartRenderBlock)block;
			b.IsDynamicDisplay = true;
			double pBottom = b.VisibleLogicRect.Bottom,
					pTop = b.VisibleLogicRect.Top;

			// For the main block, new initial values are taken only when at least one end moved by
			// Tolerance or more since the last capture.
			if (b.Equals(MainRenderBlock))
			{
				if (_indicator != null)
				{
					if (Math.Abs(pBottom - CurrentBottom) < Tolerance &&	// not changed
						Math.Abs(pTop - CurrentTop) < Tolerance)			// not changed
					{
						return;
					}
					// Autoscales first, then captures the fresh visible range as both the
					// temporary limits and the current range.
					b.HostControl.Controller.Control.Autoscale();
					_tempUpLimit = CurrentBottom = b.VisibleLogicRect.Bottom;
					_tempDownLimit = CurrentTop = b.VisibleLogicRect.Top;

					CurrentBottom = TempUpLimit;
					CurrentTop = TempDownLimit;

					// Removing before adding leaves exactly one subscription, which re-arms
					// ApplyInitialScale for the next logAvailable without stacking duplicates.
					MainRenderBlock.logAvailable -= ApplyInitialScale;
					MainRenderBlock.logAvailable += ApplyInitialScale;

					_indicator.SetScaleMaxMinInitialValues((decimal)TempUpLimit, (decimal)TempDownLimit);
					_indicator.MaxScalingEnabledChanged -= OnMaxScalingEnabledChanged;
					_indicator.MaxScalingEnabledChanged += OnMaxScalingEnabledChanged;

					_indicator.MinScalingEnabledChanged -= OnMinScalingEnabledChanged;
					_indicator.MinScalingEnabledChanged += OnMinScalingEnabledChanged;
					return;
				}
			}
			else
			{
				foreach (var block1 in Blocks)
				{
					if (b.Equals(block1))
					{
						// Blocks and RenderItemHeaders share indices, so the header at the block's
						// position holds its indicator.
						var segm = RenderSection.RenderItemHeaders[Blocks.IndexOf(b)] as ReferenceService;
						if (segm == null || segm.Indicator == null)
							// no indicator defined
							return;
						var segInfo = segm.Indicator;
						// Scale parameter 0 holds the max and parameter 1 the min.
						var max = (double)GetScaleValue(segInfo, 0);
						var min = (double)GetScaleValue(segInfo, 1);
						// Unlike the main-block check, this returns when either end is still
						// within Tolerance of the stored value.
						if (Math.Abs(pBottom - max) < Tolerance ||	// not changed
							Math.Abs(pTop - min) < Tolerance)		// not changed
						{
							return;
						}
						segInfo.SetScaleMaxMinInitialValues((decimal)block1.VisibleLogicRect.Bottom,
															(decimal)block1.VisibleLogicRect.Top);
						segInfo.MaxScalingEnabledChanged -= OnMaxScalingEnabledChanged;
						segInfo.MaxScalingEnabledChanged += OnMaxScalingEnabledChanged;

						segInfo.MinScalingEnabledChanged -= OnMinScalingEnabledChanged;
						segInfo.MinScalingEnabledChanged += OnMinScalingEnabledChanged;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when IsShowed flips. It becomes true if the main indicator or any
		/// header indicator is shown, and false otherwise. For example, with IsShowed false and one
		/// header indicator shown, the first call sets it and returns true, and a second call
		/// returns false.
		/// </summary>
		private bool UpdateIsShowed()
		{
			if (MainRenderBlock.RenderContext as ReferenceService != null)
			{
				if (((ReferenceService)MainRenderBlock.RenderContext).Indicator.IsShowed)
				{
					if (IsShowed)
					{
						return false;
					}
					IsShowed = true;
					return true;
				}
			}
			foreach (var serieItem in Blocks)
			{
				if (serieItem.RenderContext as ReferenceService == null)
				{
					continue;
				}
				if (((ReferenceService)serieItem.RenderContext).Indicator != null &&
					((ReferenceService)serieItem.RenderContext).Indicator.IsShowed)
				{
					if (IsShowed)
					{
						return false;
					}
					IsShowed = true;
					return true;
				}
			}
			if (!IsShowed)
			{
				return false;
			}
			IsShowed = false;
			return true;
		}

		/// <summary>
		/// The two property names come from OutlineService. The first recomputes IsShowed and
		/// reattaches the outline only on a flip. The second snapshots the current range and starts
		/// the delay timer; the handler is removed before it is added, so it is attached once.
		/// </summary>
		private void OnIndicatorPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == OutlineService.FreeDatabase(34849))
			{
				if (UpdateIsShowed())
					_renderControl.AttachOutline(false);
			}
			else if (e.PropertyName == OutlineService.FreeDatabase(34866))
			{
				_upToMaximum = CurrentBottom;
				_downToMinimum = CurrentTop;
				_resetDelayTimer.Interval = _delay;
				_resetDelayTimer.Elapsed -= OnResetDelayTimerElapsed;
				_resetDelayTimer.Elapsed += OnResetDelayTimerElapsed;
				_resetDelayTimer.Start();
			}
		}

		/// <summary>
		/// For the main indicator, the range runs from the current min to the new max and is
		/// pinned, and CurrentBottom is read back from the block. Processing continues, so an
		/// indicator that is also a header item is handled for its header block as well.
		/// </summary>
		private void OnMaxScaleChanged(object sender, decimal maxScale)
		{
			var indic = (IndicatorVm)sender;
			if (indic.Equals(_indicator))
			{
				SetRange(MainRenderBlock, CurrentTop, (double)maxScale, true);
				CurrentBottom = MainRenderBlock.VisibleLogicRect.Bottom;
			}
			var b = FindBlock(indic);
			if (b == null)
				return;
			SetRange(b, b.VisibleLogicRect.Top, (double)maxScale);
		}

		private void OnMinScaleChanged(object sender, decimal minScale)
		{
			var indic = (IndicatorVm)sender;
			if (indic.Equals(_indicator))
			{
				SetRange(MainRenderBlock, (double)minScale, CurrentBottom, true);
				CurrentTop = MainRenderBlock.VisibleLogicRect.Top;
			}
			var b = FindBlock(indic);
			if (b == null)
				return;
			SetRange(b, (double)minScale, b.VisibleLogicRect.Bottom);
		}


		/// <summary>
		/// Enabling a limit makes the block static and stops ApplyInitialScale from overwriting it.
		/// Disabling it re-fits the block, unless the other limit is still pinned, and restores the
		/// autoscaled max.
		/// </summary>
		private void OnMaxScalingEnabledChanged(object sender, bool isEnabled)
		{
			var indic = (IndicatorVm)sender;
			if (indic.Equals(_indicator))
			{
				IsMaxScaleEnabled = isEnabled;
				if (isEnabled)
				{
					MainRenderBlock.IsDynamicDisplay = false;
					MainRenderBlock.logAvailable -= ApplyInitialScale;
					return;
				}
				if (!IsMinScaleEnabled)
				{
					MainRenderBlock.FitVerticalScale(true);
				}
				// Worked case: TempUpLimit 120, CurrentBottom 100 and CurrentTop 10 store initial
				// values (120, 10), apply range 10..120 and set CurrentBottom to 120. If
				// CurrentBottom is already within Tolerance of 120, nothing is applied.
				if (Math.Abs(CurrentBottom - TempUpLimit) < Tolerance)		// not changed
				{
					return;
				}
				_indicator.SetScaleMaxMinInitialValues((decimal)TempUpLimit, (decimal)CurrentTop);

				var rect = new DoubleRange(CurrentTop, TempUpLimit);
				ApplyRange(rect, MainRenderBlock, true);
				CurrentBottom = TempUpLimit;

				// The block goes back to dynamic display only when no scale parameter remains
				// enabled.
				UpdateAssistant(MainRenderBlock, indic);
			}
			var b = FindBlock(indic);
			if (b != null)
			{
				if (isEnabled)
				{
					b.logAvailable -= ApplyInitialScale;
					return;
				}
				// The min is kept from before the autoscale; autoscale and fit then produce a free
				// max, and the range is pinned between the two.
				var top = b.VisibleLogicRect.Top;
				b.IsDynamicDisplay = true;
				b.HostControl.Controller.Control.Autoscale();
				b.FitVerticalScale(false);
				b.IsDynamicDisplay = false;
				indic.SetScaleMaxMinInitialValues((decimal)b.VisibleLogicRect.Bottom,
												(decimal)top);

				var rect = new DoubleRange(top, b.VisibleLogicRect.Bottom);
				ApplyRange(rect, b, false);
				UpdateAssistant(b, indic);
			}
		}


		/// <summary>
		/// Mirror of OnMaxScalingEnabledChanged for the min: it restores TempDownLimit on the main
		/// block, or a freshly fitted min on a header block, while keeping the max.
		/// </summary>
		private void OnMinScalingEnabledChanged(object sender, bool isEnabled)
		{
			var indic = (IndicatorVm)sender;
			if (indic.Equals(_indicator))
			{
				IsMinScaleEnabled = isEnabled;
				if (isEnabled)
				{
					MainRenderBlock.IsDynamicDisplay = false;
					MainRenderBlock.logAvailable -= ApplyInitialScale;
					return;
				}
				if (!IsMaxScaleEnabled)
				{
					MainRenderBlock.FitVerticalScale(true);
				}
				if (Math.Abs(CurrentTop - TempDownLimit) < Tolerance)			// not changed
				{
					return;
				}
				_indicator.SetScaleMaxMinInitialValues((decimal)CurrentBottom, (decimal)TempDownLimit);

				var rect = new DoubleRange(TempDownLimit, CurrentBottom);
				ApplyRange(rect, MainRenderBlock, true);
				CurrentTop = TempDownLimit;

				UpdateAssistant(MainRenderBlock, indic);
			}
			var b = FindBlock(indic);
			if (b != null)
			{
				if (isEnabled)
				{
					b.logAvailable -= ApplyInitialScale;
					return;
				}
				var bottom = b.VisibleLogicRect.Bottom;
				b.IsDynamicDisplay = true;
				b.HostControl.Controller.Control.Autoscale();
				b.FitVerticalScale(false);
				b.IsDynamicDisplay = false;
				indic.SetScaleMaxMinInitialValues((decimal)bottom, (decimal)b.VisibleLogicRect.Top);
				var rect = new DoubleRange(b.VisibleLogicRect.Top, bottom);
				ApplyRange(rect, b, false);
				UpdateAssistant(b, indic);
			}
		}

		/// <summary>
		/// Repeats every interval, re-fitting the main block, until both CurrentBottom and
		/// CurrentTop are non-zero. ApplyRange starts it when both are zero.
		/// </summary>
		private void OnResetTimerElapsed(object block, ElapsedEventArgs arguments)
		{
			RunOnUi(() =>
			{
				MainRenderBlock.FitVerticalScale(true);
				if (Math.Abs(CurrentBottom - 0.0) > Double.Epsilon &&
					Math.Abs(CurrentTop - 0.0) > Double.Epsilon)
				{
					_resetTimer.Stop();
				}
			});
		}

		/// <summary>
		/// Stops when no snapshot exists (both ends zero), or once both current ends differ from
		/// the snapshot, for example a snapshot of 10/100 against a current 12/105; it then clears
		/// the snapshot.
		/// </summary>
		private void OnResetDelayTimerElapsed(object block, ElapsedEventArgs arguments)
		{
			RunOnUi(() =>
			{
				MainRenderBlock.FitVerticalScale(true);
				if (Math.Abs(_downToMinimum - 0.0) < Double.Epsilon && Math.Abs(_upToMaximum - 0.0) < Double.Epsilon)
				{
					_resetDelayTimer.Stop();
				}
				if (Math.Abs(CurrentBottom - _upToMaximum) > Double.Epsilon &&
					Math.Abs(CurrentTop - _downToMinimum) > Double.Epsilon)
				{
					_resetDelayTimer.Stop();
					_upToMaximum = 0;
					_downToMinimum = 0;
				}
			});
		}

		/// <summary>
		/// Send is synchronous, so the timer thread waits until the action has run on the captured
		/// context; without a context, the action runs inline.
		/// </summary>
		private void RunOnUi(Action action)
		{
			if (_uiContext != null)
				_uiContext.Send(_ => action(), null);
			else
				action();
		}

		/// <summary>
		/// Sets both limits on the indicator and mirrors the value in both local flags; it is
		/// called only when _indicator is non-null.
		/// </summary>
		private void SetScalingEnabled(bool use)
		{
			_indicator.SetScalingEnabled(use);
			IsMaxScaleEnabled = IsMinScaleEnabled = use;
		}

		/// <summary>
		/// The scaling-enabled handlers are detached before the reset, so disabling scaling does
		/// not trigger range restores for the old instrument. UpdateInitialScale attaches them
		/// again later.
		/// </summary>
		private void OnInstrumentChanged(object sender, Instrument e)
		{
			if (_indicator != null)
			{
				_indicator.MaxScalingEnabledChanged -= OnMaxScalingEnabledChanged;
				_indicator.MinScalingEnabledChanged -= OnMinScalingEnabledChanged;
				{
					MainRenderBlock.IsDynamicDisplay = true;
					_indicator.ResetMaxMinValues();
					SetScalingEnabled(false);
				}
			}
			foreach (var pair in Blocks)
			{
				var block = pair;
				var segm = RenderSection.RenderItemHeaders[Blocks.IndexOf(block)] as ReferenceService;
				if (segm == null || segm.Indicator == null)
					continue;

				segm.Indicator.MaxScalingEnabledChanged -= OnMaxScalingEnabledChanged;
				segm.Indicator.MinScalingEnabledChanged -= OnMinScalingEnabledChanged;
				{
					block.IsDynamicDisplay = true;
					segm.Indicator.ResetMaxMinValues();
					segm.Indicator.SetScalingEnabled(false);
				}
			}
		}

		/// <summary>
		/// Re-applies the stored main range after data binding; only the main block is touched,
		/// even when a header block's controller raised the event.
		/// </summary>
		private void OnDataBound(object sender, EventArgs e)
		{
			if (_indicator != null)
			{
				var t = new DoubleRange(CurrentTop, CurrentBottom);
				ApplyRange(t, MainRenderBlock, true);
			}
		}

		/// <summary>
		/// True makes the main block static and suppresses UpdateInitialScale; false makes it
		/// dynamic and immediately fits and autoscales it.
		/// </summary>
		private void OnScaleModeChanged(object block, bool src)
		{
			_skipPage = src;
			MainRenderBlock.IsDynamicDisplay = !_skipPage;
			if (MainRenderBlock.IsDynamicDisplay)
			{
				MainRenderBlock.FitVerticalScale(true);
				MainRenderBlock.HostControl.Controller.Control.Autoscale();
			}
		}

		private static double GetScaleValueAsDouble(IIndicatorInfoVm indicatorInfoVm, int index)
		{
			return (double)GetScaleValue(indicatorInfoVm, index);
		}

		/// <summary>
		/// Accepts only index 0 (max) or 1 (min); any other index throws IndexOutOfRangeException.
		/// Each scale entry must be a ScaleParameter, or the cast throws.
		/// </summary>
		private static decimal GetScaleValue(IIndicatorInfoVm indicatorInfoVm, int index)
		{
			switch (index)
			{
				case 0:
					return ((ScaleParameter)indicatorInfoVm.Scale[index]).ScaleValue;
				case 1:
					return ((ScaleParameter)indicatorInfoVm.Scale[index]).ScaleValue;
			}
			throw new IndexOutOfRangeException(OutlineService.FreeDatabase(34897));
		}

		/// <summary>
		/// A one-shot handler per block: after seeding values for the main block (when _indicator
		/// is set) or for a header block with an indicator, it removes itself from that block.
		/// </summary>
		private void ApplyInitialScale(object block, EventArgs e)
		{
			var b = (ChartRenderBlock)block;
			if (b.Equals(MainRenderBlock))
			{
				if (_indicator != null)
				{
					b.HostControl.Controller.Control.Autoscale();
					_tempUpLimit = CurrentBottom = MainRenderBlock.VisibleLogicRect.Bottom;
					_tempDownLimit = CurrentTop = MainRenderBlock.VisibleLogicRect.Top;

					// Stored user limits take precedence over the autoscaled range. When none is
					// enabled, the autoscaled range becomes the indicator's initial max/min.
					if (IsAnyScalingEnabled(_indicator))
					{
						ApplyScaleParameters(_indicator, MainRenderBlock, true);
						CurrentBottom = MainRenderBlock.VisibleLogicRect.Bottom;
						CurrentTop = MainRenderBlock.VisibleLogicRect.Top;
						// The local flags are taken from parameter 0 (max) and parameter 1 (min).
						IsMaxScaleEnabled = ((ScaleParameter)_indicator.Scale[0]).IsScalingEnabled;
						IsMinScaleEnabled = ((ScaleParameter)_indicator.Scale[1]).IsScalingEnabled;
					}
					else
					{
						_indicator.SetScaleMaxMinInitialValues((decimal)TempUpLimit, (decimal)TempDownLimit);
					}
					b.logAvailable -= ApplyInitialScale;
				}
				return;
			}
			foreach (var block1 in Blocks)
			{
				if (b.Equals(block1))
				{
					b.HostControl.Controller.Control.Autoscale();
					var segm = RenderSection.RenderItemHeaders[Blocks.IndexOf(block1)] as ReferenceService;
					if (segm != null &&
						segm.Indicator != null)
					{
						if (IsAnyScalingEnabled(segm.Indicator))
						{
							ApplyScaleParameters(segm.Indicator, block1, false);
						}
						else
						{
							segm.Indicator.SetScaleMaxMinInitialValues((decimal)block1.VisibleLogicRect.Bottom,
																		(decimal)block1.VisibleLogicRect.Top);
						}
						b.logAvailable -= ApplyInitialScale;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The max (index 0) becomes the block's bottom and the min (index 1) its top; the
		/// indicator's initial values are set to the same pair before the range is pinned.
		/// </summary>
		private void ApplyScaleParameters(IndicatorVm indic, ChartRenderBlock block, bool useCheck)
		{
			var bottom = GetScaleValueAsDouble(indic, 0);
			var top = GetScaleValueAsDouble(indic, 1);
			indic.SetScaleMaxMinInitialValues((decimal)bottom, (decimal)top);
			SetRange(block, top, bottom, useCheck);
		}

		/// <summary>
		/// ApplyInitialScale is added before UpdateInitialScale, so on the first logAvailable the
		/// seeding runs before the update.
		/// </summary>
		private void SubscribeIndicator(IndicatorVm indic, ChartRenderBlock block)
		{
			indic.MaxScaleChanged += OnMaxScaleChanged;
			indic.MinScaleChanged += OnMinScaleChanged;
			indic.MaxScalingEnabledChanged += OnMaxScalingEnabledChanged;
			indic.MinScalingEnabledChanged += OnMinScalingEnabledChanged;
			block.logAvailable += ApplyInitialScale;

			block.HostControl.Controller.idCache += OnDataBound;
			block.logAvailable += UpdateInitialScale;
		}

		private void UnsubscribeIndicator(IndicatorVm indic, ChartRenderBlock block)
		{
			indic.MaxScaleChanged -= OnMaxScaleChanged;
			indic.MinScaleChanged -= OnMinScaleChanged;
			indic.MaxScalingEnabledChanged -= OnMaxScalingEnabledChanged;
			indic.MinScalingEnabledChanged -= OnMinScalingEnabledChanged;
			block.HostControl.Controller.idCache -= OnDataBound;
			block.logAvailable -= UpdateInitialScale;
		}

		/// <summary>
		/// Passes the range to the block's converter through CheckDisk and CheckFile. For the main
		/// block it then copies the vertical rate and origin to the axis block; before that, it
		/// starts the reset timer while the current range is still all zero.
		/// </summary>
		private void ApplyRange(DoubleRange rect,
								ChartRenderBlockBase block,
								bool isMain)
		{
			if (Math.Abs(CurrentBottom - 0.0) < Double.Epsilon &&
				Math.Abs(CurrentTop - 0.0) < Double.Epsilon)
			{
				_resetTimer.Interval = _delay;
				_resetTimer.Elapsed -= OnResetTimerElapsed;
				_resetTimer.Elapsed += OnResetTimerElapsed;
				_resetTimer.Start();
			}

			var x = block.CoordinateConverter.CheckDisk(rect);
			var width = block.CoordinateConverter.CheckFile(rect);
			if (!isMain)
			{
				return;
			}
			AxisRenderBlock.CoordinateConverter.YRate = MainRenderBlock.CoordinateConverter.YRate;
			AxisRenderBlock.CoordinateConverter.OriginY = MainRenderBlock.CoordinateConverter.OriginY;
		}

		/// <summary>
		/// A block is dynamic only while none of its indicator's scale parameters is enabled.
		/// </summary>
		private static void UpdateAssistant(ChartRenderBlock block, IIndicatorInfoVm indicatorInfoModel)
		{
			block.IsDynamicDisplay = IsNoScalingEnabled(indicatorInfoModel);
		}


		private static bool IsAnyScalingEnabled(IIndicatorInfoVm indicatorInfoModel)
		{
			return indicatorInfoModel.Scale.Any(IsScalingEnabledParameter);
		}


		/// <summary>
		/// Returns true for an empty Scale list; IsAnyScalingEnabled returns false for one.
		/// </summary>
		private static bool IsNoScalingEnabled(IIndicatorInfoVm indicatorInfoModel)
		{
			var status = true;
			foreach (var t in indicatorInfoModel.Scale)
			{
				status = status && !((ScaleParameter)t).IsScalingEnabled;
			}
			return status;
		}

		/// <summary>
		/// Linear scan that returns the block at the same index as the header whose indicator
		/// equals the given program, or null when no header matches.
		/// </summary>
		private ChartRenderBlock FindBlock(IProgramInfoVm program)
		{
			for (int i = 0; i < RenderSection.RenderItemHeaders.Count; i++)
			{
				var segm = RenderSection.RenderItemHeaders[i] as ReferenceService;
				if (segm != null &&
					segm.Indicator != null)
				{
					if (segm.Indicator.Equals(program))
					{
						return Blocks[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Dynamic display is switched off first, so later autoscaling does not override the range
		/// being pinned; val1 is the min and val2 the max.
		/// </summary>
		private void SetRange(ChartRenderBlock block, double val1, double val2, bool useCheck = false)
		{
			block.IsDynamicDisplay = false;
			var rect = new DoubleRange(val1, val2);

			ApplyRange(rect, block, useCheck);
		}

		/// <summary>
		/// The _isDisposed flag makes repeated calls do nothing. Because the synchronizer is
		/// disposed here too, callers must not reuse it after this.
		/// </summary>
		public void Dispose()
		{
			if (_isDisposed) return;
			_isDisposed = true;
			MainRenderBlock.Dispose();
			AxisRenderBlock.Dispose();
			_synchronizer.logInstance -= MainRenderBlock.OnOriginXChanged;

			_synchronizer.idCache -= OnDataBound;
			_synchronizer.Control.InstrumentChanged -= OnInstrumentChanged;
			_synchronizer.handlerDisposed -= MainRenderBlock.OnXRateChanged;
			_resetTimer.Elapsed -= OnResetTimerElapsed;
			_resetDelayTimer.Elapsed -= OnResetDelayTimerElapsed;
			_synchronizer.dataHeader -= OnScaleModeChanged;
			_resetTimer.Dispose();
			_resetDelayTimer.Dispose();
			_synchronizer.Dispose();
			if (_indicator != null)
			{
				_indicator.MaxScaleChanged -= OnMaxScaleChanged;
				_indicator.MinScaleChanged -= OnMinScaleChanged;
				_indicator.MaxScalingEnabledChanged -= OnMaxScalingEnabledChanged;
				_indicator.MinScalingEnabledChanged -= OnMinScalingEnabledChanged;
			}
			if (RenderSection.RenderItemHeaders.Any())
			{
				foreach (var serieItem in RenderSection.RenderItemHeaders)
				{
					var segmItem = serieItem as ReferenceService;
					if (segmItem == null)
						continue;
					// Header indicators are located through FindBlock, so their handlers are
					// removed from the matching block.
					var block0 = FindBlock(segmItem.Indicator);
					if (block0 != null)
					{
						UnsubscribeIndicator(segmItem.Indicator, block0);
					}
				}
			}
			foreach (var serieItem in Blocks)
			{
				if (serieItem.RenderContext as ReferenceService == null)
				{
					continue;
				}
				var model = ((ReferenceService)serieItem.RenderContext).Indicator;
				if (model != null)
					model.PropertyChanged -= OnIndicatorPropertyChanged;
			}
			// Clearing RenderContext and detaching the scroll handlers lets the header blocks stop
			// following the synchronizer.
			foreach (var blockItem in Blocks)
			{
				blockItem.RenderContext = null;
				_synchronizer.logInstance -= blockItem.OnOriginXChanged;
				_synchronizer.handlerDisposed -= blockItem.OnXRateChanged;
			}
			if (MainRenderBlock.RenderContext as ReferenceService != null)
			{
				var serie = ((ReferenceService)MainRenderBlock.RenderContext).Indicator;
				serie.PropertyChanged -= OnIndicatorPropertyChanged;
			}
		}

		/// <summary>
		/// Only the axis sync matters here; the attribute silences the analyzer's unused-parameter
		/// warning.
		/// </summary>
		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		private void SyncAxisBlock(object sender, EventArgs e)
		{
			AxisRenderBlock.CoordinateConverter.YRate = MainRenderBlock.CoordinateConverter.YRate;
			AxisRenderBlock.CoordinateConverter.OriginY = MainRenderBlock.CoordinateConverter.OriginY;
		}

		// Delegates
		// ==============================

		private static bool IsScalingEnabledParameter(IBaseParameter item)
		{
			return ((ScaleParameter)item).IsScalingEnabled;
		}
	}
}
