/*
 * Stores and reads cached price bars for instruments. Each operation takes a query object from
 * BarQueryFactory and runs it on a connection from versionList.ReduceAssistant. A bar series is
 * identified by instrument, aggregation period and market side. When the id lookup finds several
 * rows, it keeps the first id and deletes the rows of the others. Bar inserts are queued on the
 * instance's own scheduler, range deletes run on the default task scheduler, and series deletion
 * and range reads share one lock.
 */
using GarsaVik.Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using Model;
using Model.Client;
using NLog;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Client.DataLayer
{
	internal sealed class BarCacheRepository : DataLayerRepositoryBase, IBarCacheRepository, MethodOptionsFunctionType<ICachedBarSeries>, PageResolverFunctionType<ICachedBarSeries>
	{
		public BarCacheRepository(IDbConnectionFactory options, IEventManager context)
			: base(options, context)
		{
		}

		/// <summary>
		/// Connection kept between GetBarsInRange calls when keepConnection is true; it is read and
		/// written only under syncRoot.
		/// </summary>
		private IDbConnection cachedConnection;
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
		private readonly object syncRoot = new object();
		/// <summary>
		/// Every InsertBars task of this instance is queued on this scheduler.
		/// </summary>
		private readonly SerialTaskScheduler scheduler = new SerialTaskScheduler();

		public Guid GetBarSeriesId(Guid instrumentId, PeriodType barAggregation, PriceType marketSide)
		{
			// Opens its own connection, and the finally block disposes it even when the lookup
			// throws.
			var connection = this.versionList.ReduceAssistant(DataBaseType.Base);
			try
			{
				return GetBarSeriesId(instrumentId, barAggregation, marketSide, connection);
			}
			finally
			{
				if (connection != null)
				{
					connection.Dispose();
				}
			}
		}

		private Guid GetBarSeriesId(Guid instrumentId, PeriodType barAggregation, PriceType marketSide, IDbConnection connection)
		{
			var query = BarQueryFactory.CreateSelectIdsQuery();
			List<Guid> ids = connection.FreeDatabase<Guid>(query.FreeComponent(instrumentId, barAggregation, marketSide), null, true, null, null).ToList();
			if (ids.Count == 0)
			{
				return Guid.Empty;
			}

			// Example: ids [A, B, C] logs an error, deletes the rows for B and then C, each on a
			// new connection, and returns A.
			if (ids.Count > 1)
			{
				Log.Error(string.Format("More than one record is returned from the database. Query: {0}", ids.Count));

				for (var i = 1; i < ids.Count; i++)
				{
					Log.Warn(string.Format("Deleting bars with ID: {0}", ids[i]));
					DeleteBars(ids[i]);
				}
			}

			return ids[0];
		}

		/// <summary>
		/// Runs under syncRoot, so it never overlaps GetBarsInRange on this instance.
		/// </summary>
		public Guid DeleteBarSeries(Guid instrumentId, PeriodType barAggregation, PriceType marketSide)
		{
			lock (syncRoot)
			{
				using (var connection = this.versionList.ReduceAssistant(DataBaseType.Base))
				{
					var id = GetBarSeriesId(instrumentId, barAggregation, marketSide, connection);
					// Guid.Empty means no series matched, so nothing is deleted and Guid.Empty is
					// returned.
					if (id != Guid.Empty)
					{
						Log.Warn(string.Format("Deleting bars by Instrument ID: {0} BarAggregation: {1}", instrumentId, barAggregation));
						Log.Warn(string.Empty);
						id = DomainEntity.CheckNode();
						var query = BarQueryFactory.CreateDeleteSeriesQuery();
						connection.ClearSymbol(query.FreeComponent(id, instrumentId, barAggregation, marketSide), null, true, null, null);
					}

					return id;
				}
			}
		}

		public Task<Int32> InsertBars(Guid instrumentId, IEnumerable<Bar> bars)
		{
			return Task.Factory.StartNew(new Func<int>(delegate
			{
				try
				{
					using (var connection = this.versionList.ReduceAssistant(DataBaseType.Base))
					{
						var query = BarQueryFactory.CreateInsertBarsQuery();
						// The sequence is materialized inside the task, so a lazy sequence is
						// enumerated on the scheduler thread and not by the caller.
						IList<Bar> barList = bars as IList<Bar> ?? bars.ToList();
						var dtos = barList.Select(bar => BarMapper.ToDTO(bar, instrumentId)).ToList();
						return connection.ClearSymbol(query.FreeDatabase(dtos), null, true, null, null);
					}
				}
				catch (Exception e)
				{
					// The exception is logged and not rethrown, so the task yields 0, the same
					// value as when no rows were inserted.
					Log.Error(e);
				}

				return default(int);
			}), CancellationToken.None, TaskCreationOptions.None, scheduler);
		}

		public IList<Bar> GetBarsInRange(Guid instrumentId, DateTime from, DateTime to, bool keepConnection = false)
		{
			lock (syncRoot)
			{
				// Reuses a connection kept by an earlier call with keepConnection true; otherwise
				// it opens a new one.
				cachedConnection = cachedConnection ?? this.versionList.ReduceAssistant(DataBaseType.Base);
				var query = BarQueryFactory.CreateSelectInRangeQuery();
				// The query returns at most one row, the latest bar in the inclusive range, so the
				// list has zero or one element. If this line throws, the dispose step below is
				// skipped and the connection stays cached.
				List<BarDTO> dtos = cachedConnection.FreeDatabase<BarDTO>(query.FreeComponent(from, to, instrumentId), null, true, null, null).ToList();
				IList<Bar> bars = dtos.Select(ToBar).ToList();
				if (cachedConnection != null)
				{
					// With keepConnection false, the connection is disposed and cleared, so the
					// next call opens a fresh one.
					if (!keepConnection)
					{
						cachedConnection.Dispose();
						cachedConnection = null;
					}
				}

				return bars;
			}
		}

		public Task DeleteBarsInRange(Guid instrumentId, DateTime from, DateTime to)
		{
			// Runs on the default scheduler, not on this instance's scheduler, so it does not wait
			// behind pending InsertBars tasks.
			return Task.Factory.StartNew(delegate
			{
				using (var connection = this.versionList.ReduceAssistant(DataBaseType.Base))
				{
					var query = BarQueryFactory.CreateDeleteInRangeQuery();
					// Only the delete is inside the try: an error while opening the connection
					// faults the returned task, while a failed delete is logged and the task
					// completes normally.
					try
					{
						connection.ClearSymbol(query.FreeComponent(instrumentId, from, to), null, true, null, null);
					}
					catch (Exception exception)
					{
						Log.Error(string.Format("Couldn't delete bars for settings. Settings: [{0}, {1}, {2}]. {3}", instrumentId, from, to, exception.GetAllMessages()));
					}
				}
			});
		}

		public void Add(ICachedBarSeries barProcessor)
		{
			throw new NotSupportedException();
		}

		public void Update(ICachedBarSeries item)
		{
			throw new NotSupportedException();
		}

		public void Remove(ICachedBarSeries item)
		{
			// Deletes the bar rows whose Id equals item.Id; the other repository members above
			// throw NotSupportedException.
			DeleteBars(item.Id);
		}

		public ICachedBarSeries FindBy(Guid key)
		{
			throw new NotSupportedException();
		}

		public IEnumerable<ICachedBarSeries> FindAll()
		{
			throw new NotSupportedException();
		}

		private void DeleteBars(Guid id)
		{
			using (var connection = this.versionList.ReduceAssistant(DataBaseType.Base))
			{
				var query = BarQueryFactory.CreateDeleteBarsQuery();
				connection.ClearSymbol(query.FreeComponent(id), null, true, null, null);
			}
		}

		private static Bar ToBar(BarDTO dto)
		{
			return BarMapper.ToModel(dto);
		}
	}
}
