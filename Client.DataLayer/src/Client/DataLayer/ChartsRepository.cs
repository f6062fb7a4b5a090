/*
 * Stores charts and their tools in the client SQL Server Compact database. Each database call runs
 * on a task from TaskContinuations.SortProcess, with a fresh connection that is disposed when the
 * call ends. FindChart reads a chart's tools first and hands them to the chart mapper on the same
 * connection, and DeleteChart removes the tools before the chart. SaveChartState writes the
 * chart's ids, period, price type, name and its ChartState as XML, and picks one of two query
 * texts from the row count given by CountChartRows. Update and the autosave timer's tick handler
 * share cachedChart: Update saves a replaced chart at once, and a tick saves whatever is still
 * cached and then clears it.
 */
#region Using Directives

using GarsaVik.Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using Model.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Linq;
using Model;

#endregion

namespace Client.DataLayer
{
    /// <summary>
    /// Хранение графиков и их инструментов в клиентской базе данных
    /// </summary>
    internal sealed class ChartsRepository : DataLayerRepositoryBase, IChartsRepository, MethodOptionsFunctionType<IChart>, PageResolverFunctionType<IChart>
    {
    	/// <summary>
    	/// Built once in the static constructor and shared by every instance; SaveChartState uses
    	/// it to turn ChartState into the text of its NText parameter.
    	/// </summary>
    	private static readonly XmlSerializer stateSerializer;
    	private readonly DispatcherTimer autosaveTimer;
        /// <summary>
        /// The chart last passed to Update that a timer tick has not yet saved; null when nothing
        /// is pending.
        /// </summary>
        private IChart cachedChart;
    	/// <summary>
    	/// Serialises CountChartRows and the two-query write in SaveChartTool across threads that
    	/// use this repository.
    	/// </summary>
    	private readonly object syncRoot = new object();
        private readonly IEventManager services;
    	
        public ChartsRepository(IDbConnectionFactory connectionFactory, IEventManager services)
    		: base(connectionFactory, services)
    	{
            this.services = services;
            // A DispatcherTimer ticks on the dispatcher of the thread that creates it, so
            // OnAutosaveTimerTick runs on the constructing thread and not on a task.
            autosaveTimer = new DispatcherTimer();

            DeviceHelperTreeNodeEditor.FreeDatabase(autosaveTimer, OnAutosaveTimerTick);

            LineResolverTreeNodeEditor.FreeDatabase(autosaveTimer, MenuItemScopeTreeNodeEditor.FreeDatabase(1d));
    	}

    	/// <summary>
    	/// Инициализирует статические члены <see cref="ChartsRepository"/>.
    	/// </summary>
    	static ChartsRepository()
    	{
    		// The extra types let the serializer write IndicatorState and SeriesState objects
    		// found inside a ChartState; any other runtime type there makes Serialize throw.
    		stateSerializer = new XmlSerializer(typeof (ChartState), new[] {typeof (IndicatorState), typeof (SeriesState)});
    	}

    	/// <summary>
    	/// Tools are read before the chart so that the mapper receives them; the result is null
    	/// when no chart row matches chartId.
    	/// </summary>
    	public IChart FindChart(Guid chartId, IInstrumentsProcessor period, IBarSeriesFactory seriesFactory, IIndicatorsManager indicatorsManager)
        {
            var task = TaskContinuations.SortProcess<IChart>(
    			ImageScopeTreeNodeEditor.FreeDatabase(),
    			() =>
    				{
    			        using (IDbConnection connection = versionList.ReduceAssistant(DataBaseType.Client))
    			        {
    			            var tools = LoadTools(connection, chartId);
    			            return LoadChart(connection, chartId, period, seriesFactory, indicatorsManager, tools);
    			        }
    				});
            return StreamOptionsTreeNodeEditor.FreeDatabase(task);
        }

        private IEnumerable<IChartTool> LoadTools(IDbConnection connection, Guid chartId)
        {
            var query = ChartToolQueryFactory.FreeComponent().FreeComponent(chartId);
            // ToArray reads all rows before any tool is mapped.
            var dtos = connection.FreeDatabase<ChartToolDTO>(query).ToArray();
            var result = ProjectQueueTreeNodeEditor.FreeDatabase();
            foreach (var dto in dtos)
            {
                var tool = ChartToolMapper.ToChartTool(dto, chartId, this);
                // A DTO that the mapper turns into null is skipped, so the result can hold fewer
                // tools than there were rows.
                if (tool != null)
                    ImageQueueTreeNodeEditor.FreeDatabase(result, tool);
            }
            return result;
        }

        private IChart LoadChart(IDbConnection connection, Guid chartId, IInstrumentsProcessor period, IBarSeriesFactory seriesFactory, IIndicatorsManager indicatorsManager, IEnumerable<IChartTool> tools)
        {
            var queries = ChartQueryFactory.FreeComponent();
            // FirstOrDefault takes only the first matching row and yields null when there is none,
            // which makes LoadChart return null.
            var chartDto = connection.FreeDatabase<ChartDTO>(queries.FreeComponent(chartId)).FirstOrDefault();
            if (chartDto != null)
                return ChartStateMapper.ToChartInfo(chartDto, services, period, seriesFactory, indicatorsManager, tools);
            return null;
        }

		public int CountChartRows(IDbConnection connection, Guid chartId)
		{
            var queries = ChartQueryFactory.FreeComponent();

		    // This lock is shared with SaveChartTool; First throws if the query returns no row.
		    lock (syncRoot)
                return connection.FreeDatabase<int>(
                    queries.FreeDatabase(chartId)).First();
		}

        public Task<int> SaveChartState(IChart chart)
		{
            return TaskContinuations.SortProcess<int>(
				ImageScopeTreeNodeEditor.FreeDatabase(),
				() =>
					{
						// A chart with an empty instrument id is never written: the task completes
						// with 0, and no connection is opened.
						if (chart.InstrumentId == Guid.Empty) return 0;

						using (var connection = versionList.ReduceAssistant(DataBaseType.Client))
						{
							var amount = CountChartRows(connection, chart.Id);

                            // The first stored query text is used when CountChartRows returns 0
                            // for this chart id, and the second for any other count, such as 1.
                            var query = amount == 0 ? PackageEditorTreeNodeEditor.FreeDatabase(19700) : PackageEditorTreeNodeEditor.FreeDatabase(19360);

							// The cast throws InvalidCastException if the chart does not implement
							// IStateful<ChartState>.
							var state = ((IStateful<ChartState>)chart).GetState();
							SqlCeParameter[] parameters;
							using (var stream = new StringWriter())
							{
								// The XML goes in as NText and the state's Name as an NVarChar
								// parameter of size 50; every parameter name comes from a stored
								// string.
								stateSerializer.Serialize(stream, state);
								parameters = new[]
								           	{
												new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(20062), SqlDbType.UniqueIdentifier) { Value = chart.Id },
            									new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(20067), SqlDbType.UniqueIdentifier) { Value = chart.InstrumentId },
												new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(20092), SqlDbType.Int) { Value = chart.Period.Type },
            									new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(20111), SqlDbType.Int) { Value = chart.Period.Count },
												new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(20140), SqlDbType.Int) { Value = state.PriceType },
            									new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(17646), SqlDbType.NVarChar, 50) { Value = state.Name },
												new SqlCeParameter(PackageEditorTreeNodeEditor.FreeDatabase(20159), SqlDbType.NText) { Value = stream.ToString() }
								           	};
							}

							using (var command = connection.CreateCommand())
							{
								command.CommandText = query;
								foreach (var parameter in parameters)
									command.Parameters.Add(parameter);

								// The task's result is the number of rows the query affected.
								return command.ExecuteNonQuery();
							}
						}
					});
		}

        public Task DeleteChart(Guid chartId)
        {
            return TaskContinuations.SortProcess(
                ImageScopeTreeNodeEditor.FreeDatabase(),
                () =>
                {
                    using (var connection = versionList.ReduceAssistant(DataBaseType.Client))
                    {
                        // The chart's tools are deleted before the chart's own query runs, and
                        // both use the same connection.
                        DeleteTools(connection, chartId);
                        var query = ChartQueryFactory.SortProcess().FreeComponent(chartId);
                        connection.ClearSymbol(query);
                    }
                });
        }

        /// <summary>
        /// Обновляет кэшированный график.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public void Update(IChart chart)
        {
            // When the cached chart is replaced by a different one, the old chart is saved at
            // once; the returned task is not awaited, so Update does not wait for that save.
            if (cachedChart != null)
            {
                if(cachedChart != chart)
                {
                    SaveChartState(cachedChart);
                }
            }

        	cachedChart = chart;

        	// cachedChart is set before the timer is handed to the helper, so a tick after this
        	// call saves this chart.
        	FunctionEventArgsTreeNodeEditor.FreeDatabase(autosaveTimer);
        }

        /// <summary>
        /// A pending chart is saved once and then cleared, so a later tick with no new Update
        /// writes nothing.
        /// </summary>
        private void OnAutosaveTimerTick(object sender, EventArgs e)
        {
            if (cachedChart != null)
            {
                SaveChartState(cachedChart);
                cachedChart = null;
            }

            DriveSerializerTreeNodeEditor.FreeDatabase(autosaveTimer);
        }

        /// <summary>
        /// Unlike DeleteTools, this runs the factory's FreeDatabase query for the chart id on its
        /// own task and connection.
        /// </summary>
        public Task DeleteChartTool(Guid chartId)
        {
            return TaskContinuations.SortProcess(
                ImageScopeTreeNodeEditor.FreeDatabase(),
                () =>
                {
                    using (var connection = versionList.ReduceAssistant(DataBaseType.Client))
                    {
                        var query = ChartToolQueryFactory.SortProcess().FreeDatabase(chartId);
                        connection.ClearSymbol(query);
                    }
                });
        }

        private static void DeleteTools(IDbConnection connection, Guid chartId)
        {
            var query = ChartToolQueryFactory.SortProcess().FreeComponent(chartId);
            connection.ClearSymbol(query);
        }

        public Task<int> SaveChartTool(Guid chartId, IChartTool tool)
        {
            // Indicator tools are never stored; a completed task with 0 is returned without
            // opening a connection.
            if (tool.Properties.IsIndicator) return Task.FromResult(0);

            return TaskContinuations.SortProcess<int>(
            ImageScopeTreeNodeEditor.FreeDatabase(),
            () =>
            {
                var amount = 0;
                using (var connection = versionList.ReduceAssistant(DataBaseType.Client))
                {
                    var insertQueries = ChartToolQueryFactory.FreeDatabase();
                    var updateQueries = ChartToolQueryFactory.ClearSymbol();
                    lock (syncRoot)
					{
						var dto = ChartToolMapper.ToChartToolDto(tool);
						var status = connection.ClearSymbol(updateQueries.FreeComponent(chartId, dto));
						// The insertQueries query runs only when the updateQueries query reports 0
						// rows: if the update touches 1 row the result is 0, and if it touches 0
						// and the insert adds 1 the result is 1.
						if (status == 0)
							amount += connection.ClearSymbol(insertQueries.FreeComponent(chartId, dto));
					}
                }
                return amount;
            });
        }

        #region Removed

        /// <summary>
        /// Each member in this region only throws the exception built by the helper and touches no
        /// data.
        /// </summary>
        public IChart FindBy(Guid key)
        {
            throw MemoryServiceTreeNodeEditor.FreeDatabase();
        }

        public IEnumerable<IChart> FindAll()
        {
            throw MemoryServiceTreeNodeEditor.FreeDatabase();
        }

        public void Add(IChart item)
        {
            throw MemoryServiceTreeNodeEditor.FreeDatabase();
        }

        public void Remove(IChart item)
        {
            throw MemoryServiceTreeNodeEditor.FreeDatabase();
        }

        public Task<IChart> IncreaseQueue(Guid chartId)
        {
            throw MemoryServiceTreeNodeEditor.FreeDatabase();
        }

        public Task ListReference()
        {
            throw MemoryServiceTreeNodeEditor.FreeDatabase();
        }
        
        #endregion
    }
}
