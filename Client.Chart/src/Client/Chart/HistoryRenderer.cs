/*
 * Draws closed market positions from the workspace trade history as open-to-close segments on a
 * chart. The history list is filtered to the current instrument and converted to chart points for
 * the current period. It is rebuilt when the history collection changes, when the analyse context
 * reports a matching property change, or when SortPlugin switches instrument and period. HideDrive
 * draws only while Show and BarsAreLoaded are both true. Mouse events store the drawing context
 * and point and start a 100 ms timer, and each tick lets the TradeLinePicker pick the segment
 * under the mouse.
 */
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Trade;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace Client.Chart
{
	/// <summary>
	/// Отображает закрытые позиции истории на графике
	/// </summary>
	internal sealed class HistoryRenderer : PackageSettings, System.IDisposable
	{
		#region  Поля

		readonly System.Windows.Forms.Timer _refreshTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Current history view model, kept so its CollectionChanged handler can be detached when
		/// the context supplies another one and on Dispose.
		/// </summary>
		BaseHistoryOrdersVm _historyOrders;

		readonly ImageEventArgs _controller;

		readonly IChartViewModel _chart;

		readonly ActivityEventArgs _painter = new ActivityEventArgs();

		readonly IAnalyseContext _analyseContext;

		bool _show;

		System.Guid _instrumentId;

		GarsaVik.Model.Client.MarketData.Period _period;

		/// <summary>
		/// Last mouse point from ConnectTemplate, read on every timer tick together with
		/// _drawContext.
		/// </summary>
		System.Windows.Point _mousePoint;

		/// <summary>
		/// Список котировок
		/// </summary>
		readonly List<FunctionType> _historyPositions = new List<FunctionType>();
			
		Client.Contracts.PathProvider _drawContext;

		readonly TradeLinePicker _selector;

		bool _barsAreLoaded;

		#endregion

		#region  Конструктор


		/// <summary>  
		/// Конструктор по умолчанию
		/// </summary>
		public HistoryRenderer()
		{
			
		}

		/// <summary>
		/// Only this constructor wires the timer, the context subscription and the selector; the
		/// parameterless one leaves all of them unset. Binding to the history view model happens
		/// here through UpdateEditor, before the painter is resolved against the chart.
		/// </summary>
		public HistoryRenderer(ImageEventArgs controller, IChartViewModel chart, IAnalyseContext analyseContext)
		{
			_refreshTimer.Interval = 100;
			_refreshTimer.Tick += ExitImage;

			_controller = controller;
			_chart = chart;
			_analyseContext = analyseContext;
			_analyseContext.PropertyChanged += UpdatePciture;
			_selector = new TradeLinePicker(controller);

			UpdateEditor();

			_painter.ResolveAddin(_chart);
		}


		#endregion

		#region  Свойства

		/// <summary>
		/// Показывать закрытые позиции
		/// </summary>
		public bool Show
		{
			get { return _show; }
			set
			{
				_show = value;
				TestToolbox(System.EventArgs.Empty);
				// Hiding stops the timer. Showing again does not restart it; it waits for the next
				// mouse event in ConnectTemplate.
				if (!_show)
				{
					if (_refreshTimer.Enabled)
					{
						_refreshTimer.Stop();
					}
				}
			}
		}

		/// <summary>
		/// бары закгружены
		/// </summary>
		public bool BarsAreLoaded
		{
			get { return _barsAreLoaded; }
			set { _barsAreLoaded = value; }
		}

		#endregion

		#region  Сервисные методы

		private void UpdatePciture(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only the property whose name comes from OutlineService.FreeDatabase(34742) triggers
			// rebinding; any other change on the context is ignored.
			if (string.Equals(e.PropertyName, OutlineService.FreeDatabase(34742)))
			{
				UpdateEditor();
			}
		}

		private void UpdateEditor()
		{
			if (_historyOrders != null)
			{
				// Detaching first means rebinding, even to the same view model, never leaves two
				// subscriptions calling OpenSymbol.
				_historyOrders.HistoryWatchResults.CollectionChanged -= OpenSymbol;
			}
			// The context must implement IWorkspaceContext, or the cast throws
			// InvalidCastException. When it returns null, the old view model stays referenced but
			// unsubscribed, and the list is not rebuilt.
			if (((IWorkspaceContext)_analyseContext).HistoryOrdersVm != null)
			{
				_historyOrders = ((IWorkspaceContext)_analyseContext).HistoryOrdersVm;
				_historyOrders.HistoryWatchResults.CollectionChanged += OpenSymbol;

				ExtractToolbox();
			}
		}

		internal void SortPlugin(System.Guid instrumentId, GarsaVik.Model.Client.MarketData.Period period)
		{
			_instrumentId = instrumentId;
			_period = period;
			ExtractToolbox();
			TestToolbox(System.EventArgs.Empty);
		}

		public override void HideDrive(System.Windows.Rect versionList, System.Windows.Rect previousOutput, Client.Contracts.IChartDrawingSurface logDisposed)
		{
			if (!Show || !BarsAreLoaded) return;

			// Passes the whole filtered list and the SelectedPosId of the selector to the painter.
			_painter.PublishProject(versionList, previousOutput, logDisposed, _historyPositions,_chart,_selector.SelectedPosId, true);
		}

		public override bool ConnectTemplate(Client.Contracts.PathProvider versionList, Client.Contracts.ChartMouseEvent previousOutput)
		{
			_drawContext = versionList;
			_mousePoint = previousOutput.ShowResource;
			_refreshTimer.Start();
			// Returns false for every mouse event.
			return false;
		}

		private void ExitImage(object sender, System.EventArgs e)
		{
			if (Show)
			{
				// Hit-testing runs only while shown, but TestToolbox is called on every tick, so
				// it repeats every 100 ms until the timer is stopped.
				_selector.SortProcess(_drawContext, _historyPositions, _mousePoint);
			}
			TestToolbox(System.EventArgs.Empty);
		}


		private void ExtractToolbox()
		{
			// The list is cleared before the null check, so with no history view model the chart
			// shows no history.
			_historyPositions.Clear();

			if (_historyOrders == null) return;

			foreach (var item in _historyOrders.HistoryWatchResults)
			{
				if (item.InstrumentId == _instrumentId)
				{
					// An item passes only if it matches the instrument set by SortPlugin, has a
					// ClosePrice above zero and has a market ExecutionRule. For example, an item
					// with ClosePrice 0 or a non-market rule is skipped.
					if (item.ClosePrice > 0)
					{
						if (item.ExecutionRule.IsMarket())
						{
							// Times are snapped to their bar with _period.BarTime and then mapped
							// to an x coordinate by ChartScaleConverter, while prices become y.
							// Each entry is therefore the segment from (open bar, OpenPrice) to
							// (close bar, ClosePrice).
							var openTimePoint = ChartScaleConverter.PublishProject(_period.BarTime(item.DateCreated), _period.Type);
							var closeTimePoint = ChartScaleConverter.PublishProject(_period.BarTime(item.DateClosed), _period.Type);
							_historyPositions.Add(new FunctionType						//Показываем позицию на графике
							{
								versionList = item.ID,
								messageToken = item.StrategyId,
								previousOutput = item.Number,
								logDisposed = item.ExecutionRule,
								@lock = new System.Windows.Point(openTimePoint, item.OpenPrice),
								childLog = new System.Windows.Point(closeTimePoint, item.ClosePrice),
								rootCaption = item.PNumber
							});
						}
					}
				}
			}
		}

		private void OpenSymbol(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			ExtractToolbox();
			TestToolbox(System.EventArgs.Empty);
		}

		#endregion

		#region  IDispose

		public void Dispose()
		{
			if (_historyOrders != null)
			{
				_historyOrders.HistoryWatchResults.CollectionChanged -= OpenSymbol;
			}

			if (_analyseContext != null)
			{
				_analyseContext.PropertyChanged -= UpdatePciture;
			}

			// Removes every handler attached in the constructor and UpdateEditor before releasing
			// the timer and the painter.
			_refreshTimer.Tick -= ExitImage;
			_refreshTimer.Dispose();

			_painter.SearchStream();
		}

		#endregion

	}
}
