/*
 * Coordinates what a chart shows about trading positions. It creates a PositionsRenderer and a
 * HistoryRenderer with itself as their controller, exposes them as BodyRenderer and
 * HeaderRenderer, and forwards the visibility and bars-loaded flags to them. ExtractToolbox takes
 * the open positions of the current instrument from the client trade processor and rebuilds two
 * snapshots of them: ChartPositionInfo records in generatorToken and open-ended segments in
 * HistoryPosition. SortPlugin sets the instrument and period, updating the history renderer before
 * the snapshot is rebuilt. Cursor and binding changes are announced through events.
 */
using GarsaVik.Client.ViewModel.Chart;
using System;
using System.Collections.Generic;
using System.Windows;
using Cursor = System.Windows.Forms.Cursor;

namespace Client.Chart
{
	/// <summary>
	/// Описывает управление графиком
	/// </summary>
	internal sealed class ImageEventArgs : ControlTree, System.IDisposable
	{
		#region  Поля

		readonly Model.IEventManager _context;
		readonly PositionsRenderer _positionsRenderer;
		readonly HistoryRenderer _historyRenderer;

        readonly Model.Client.IClientTradeProcessor _clientState;

		/// <summary>
		/// Instrument filter for ExtractToolbox, unset until SortPlugin assigns it.
		/// </summary>
		System.Guid _instrumentId;

		/// <summary>
		/// Выбранные позиции
		/// </summary>
		internal Client.Contracts.ChartPositionInfo[] generatorToken;

		/// <summary>
		/// Replaced as a whole by ExtractToolbox and ProcessDisk and never modified in place here.
		/// </summary>
		private List<FunctionType> _historyPosition;

		private Client.Contracts.ChartPositionInfo _visualPosition;

		private double _currentPrice;

		private Model.Instrument _instrument;

		private IChartViewModel _chart;

		private Cursor _cursor;

		#endregion

		#region  Конструктор

		/// <summary>
		/// Both renderers are created before Chart is assigned. ExtractToolbox runs before
		/// SortPlugin has set any instrument.
		/// </summary>
		public ImageEventArgs(Model.IEventManager context, IChartViewModel chart, Model.Client.IClientTradeProcessor clientState, GarsaVik.Client.ViewModel.Workspace.IAnalyseContext analyseContext)
		{
			_context = context;
			_positionsRenderer = new PositionsRenderer(this, chart, clientState);
			_historyRenderer = new HistoryRenderer(this, chart, analyseContext);
			_clientState = clientState;

			Chart = chart;

			ExtractToolbox();
		}

		#endregion

		#region Свойества

		/// <summary>
		/// Конекст
		/// </summary>
		internal Model.IEventManager EventManager
		{
			get { return _context; }
		}

		/// <summary>
		/// Выброанные котировки истории
		/// </summary>
		internal List<FunctionType> HistoryPosition
		{
			get { return _historyPosition; }
			private set { _historyPosition = value; }
		}

		/// <summary>
		/// Остлеживаемая позиция
		/// </summary>
		internal Client.Contracts.ChartPositionInfo VisualPosition
		{
			get { return _visualPosition; }
			set { _visualPosition = value; }
		}

		/// <summary>
		/// Текущая цена для расчета позиций
		/// </summary>
		internal double CurrentPrice
		{
			get { return _currentPrice; }
			set { _currentPrice = value; }
		}

		/// <summary>
		/// Инструмент для которого в данный момент отображаются данные
		/// </summary>
		internal Model.Instrument Instrument
		{
			get { return _instrument; }
			set { _instrument = value; }
		}

		/// <summary>
		/// График внутри которого расспологаются элементы
		/// </summary>
		internal IChartViewModel Chart
		{
			get { return _chart; }
			private set { _chart = value; }
		}

		/// <summary>
		/// Показывает открытые позиции
		/// </summary>
		public bool ShowOpenPositions
		{
			get { return _positionsRenderer.Show; }
			set { _positionsRenderer.Show = value; }
		}

		/// <summary>
		/// Показывает ATS позиции
		/// </summary>
		public bool ShowAtsPositions
		{
			get { return _positionsRenderer.ShowAtsPositions; }
			set { _positionsRenderer.ShowAtsPositions = value; }
		}

		/// <summary>
		/// Показывает закрытые позиции истории
		/// </summary>
		public bool Show
		{
			get { return _historyRenderer.Show; }
			set { _historyRenderer.Show = value; }
		}

		/// <summary>
		/// Бары загружены
		/// </summary>
		public bool WasBarsLoaded
		{
			get { return _historyRenderer.BarsAreLoaded; }
			set { _historyRenderer.BarsAreLoaded = value; }
		}

		/// <summary>
		/// Прорисовщик торгуемых объектов
		/// </summary>
		public PositionsRenderer.EmulatorLoader ModPosOperationProp
		{
			get { return _positionsRenderer.ModPosOperationProp; }
		}

		/// <summary>
		/// Текущий курсор
		/// </summary>
		public Cursor Cursor
		{ 
			get { return _cursor; }
			private set { _cursor = value; }
		}

		/// <summary>
		/// Open positions are served as the body renderer and closed history as the header
		/// renderer.
		/// </summary>
		public override Client.Contracts.IChartItemRenderer BodyRenderer
		{
			get
			{
				return _positionsRenderer;
			}
		}

        public override Client.Contracts.IChartItemRenderer HeaderRenderer
		{
			get { return _historyRenderer; }
		}

	 
		#endregion

		#region Public events

		/// <summary>
		/// Трейдер изменил привязку
		/// </summary>
		public event System.EventHandler<ComponentService> namesMap;

		/// <summary>
		/// Изменился курсор
		/// </summary>
		public event System.EventHandler idPosition;
		/// <summary>
		/// Aliases: VisaulPositionChanged attaches to namesMap, which AddAspect raises.
		/// VisualPositionChanged attaches to idPosition, which IncreaseStream and RegisterEmulator
		/// raise when the cursor changes.
		/// </summary>
		public event System.EventHandler<ComponentService> VisaulPositionChanged { add { namesMap += value; } remove { namesMap -= value; } }
		public event System.EventHandler VisualPositionChanged { add { idPosition += value; } remove { idPosition -= value; } }
	
		#endregion

		#region  Публичные методы

		/// <summary>
		/// Событие изменения привязываемости
		/// </summary>
		internal void AddAspect(System.Guid positionId, System.Nullable<int> number, bool isBound)
		{
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot cause a NullReferenceException.
			var handler = namesMap;
			if (handler != null)
			{
				handler(this, new ComponentService(positionId, number, isBound));
			}
		}

		/// <summary>
		/// Событие изменения инструмента
		/// </summary>
		internal void SortPlugin(System.Guid instrumentId, GarsaVik.Model.Client.MarketData.Period period)
		{
			_instrumentId = instrumentId;

			// The history renderer receives the instrument and period and rebuilds its own list
			// first. The open-position snapshot is then rebuilt here with the stored id.
			_historyRenderer.SortPlugin(instrumentId, period);
			ExtractToolbox();
		}

		/// <summary>
		/// Does nothing when the trade processor has no current state, so generatorToken and
		/// HistoryPosition keep their previous values; before the first build they are null.
		/// </summary>
		internal void ExtractToolbox()
		{
			//Если грпфику нельзя предоставить информацию из за отсутствия настроек не выводим позиции

            if (Model.DomainEntity.AreNotEqual((Model.DomainEntity)_clientState.Current, (Model.DomainEntity)null))
			{
                var positions = new List<Client.Contracts.ChartPositionInfo>();
                var historyPositions = new List<FunctionType>();
                var pane=_clientState.Current.OpenPositions;
                for (int i = 0; i < pane.Count; i++)
                {
                    var position = pane[i];
                    // Only positions whose UnregisterPartition equals the current instrument id
                    // are included.
                    if (((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)position).UnregisterPartition == _instrumentId)
                    {

                        // A missing StopLoss or TakeProfit becomes 0. For example, StopLoss null
                        // and TakeProfit 1.25 give StopLoss 0 and TakeProfit 1.25.
                        positions.Add(new Client.Contracts.ChartPositionInfo
                        {
							PositionId = ((Model.DomainEntity)position).Id,
                            StrategyId = ((Model.OrderDetails)((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)position).GetStateOrder()).StrategyId,
							Volume = AssistantFactory.FreeDatabase(position.Lots),
							Kind = BuilderQueue.FreeDatabase((object)position.ExecutionRule),
							OpenPrice = position.OpenPrice,
							StopLoss = position.StopLoss == null ? 0 : position.StopLoss.Value,
							TakeProfit = position.TakeProfit == null ? 0 : position.TakeProfit.Value,
							ExecutionRule = position.ExecutionRule,
							OpenTime = position.DateCreated,
                            Id = ((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)position).Number
						});

						// Uses Chart.Period, not a stored period, so the open time snaps to a bar
						// of the chart's current period.
						var openTimePoint = ChartScaleConverter.PublishProject(Chart.Period.BarTime(position.DateCreated), Chart.Period.Type);

						// childLog has x set to PositiveInfinity at the open price, so the segment
						// runs flat from the open bar with no end point. Closed history entries
						// differ, ending at their close point.
						historyPositions.Add(new FunctionType				//Показываем позицию на графике
						{
							versionList = ((Model.DomainEntity)position).Id,
							messageToken = ((Model.OrderDetails)((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)position).GetStateOrder()).StrategyId,
                            previousOutput = ((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)position).Number,
							logDisposed = position.ExecutionRule,
							@lock = new Point(openTimePoint, position.OpenPrice),
							childLog = new Point(double.PositiveInfinity,position.OpenPrice)
						});
					}
				}

                // Both snapshots are assigned only after the loop, so the previous array and list
                // are replaced rather than changed while being built.
                generatorToken = positions.ToArray();
				HistoryPosition = historyPositions;
			}
		}

		internal void ProcessDisk()
		{
			// Resets both snapshots to empty collections rather than null.
			generatorToken = new Client.Contracts.ChartPositionInfo[] { };
			HistoryPosition = new List<FunctionType>();
		}

		internal void IncreaseStream()
		{
			// Returns early when the arrow is already set, so idPosition is raised only on an
			// actual change.
			if (Cursor == System.Windows.Forms.Cursors.Arrow)
			{
				return;
			}
			Cursor = System.Windows.Forms.Cursors.Arrow;

			var handler = idPosition;
			if (handler != null)
			{
				handler(this, System.EventArgs.Empty);
			}
		}

		internal void RegisterEmulator()
		{
			// The same rule applies to the cross cursor, so each switch between the two cursors
			// raises idPosition exactly once.
			if (Cursor == System.Windows.Forms.Cursors.Cross)
			{
				return;
			}
			Cursor = System.Windows.Forms.Cursors.Cross;

			var handler = idPosition;
			if (handler != null)
			{
				handler(this, System.EventArgs.Empty);
			}
		}

		#endregion

		#region IDispose

		public void Dispose()
		{
			// Disposes only the two renderers this class created; the event manager, chart and
			// trade processor are left alone.
			_positionsRenderer.Dispose();
			_historyRenderer.Dispose();
		}

		#endregion
	}
}
