/*
 * Persists a client's trading data in the Client database: trailing stops, positions with their
 * orders, money transfer logs, per-service sync timestamps and accounts. Most operations open
 * their own connection through versionList.ReduceAssistant, build SQL with the query factories and
 * convert between model objects and DTOs with the mappers. The asynchronous methods run their
 * bodies through TaskContinuations.SortProcess, and SavePositions and PrintToolbox also share one
 * lock. Position and transfer-log timestamps are stored as user settings keyed per service id;
 * SavePositionsTimestamp and SaveMoneyTransferLogs write them, and QuoteComponent reads them back
 * or rebuilds them from stored rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Model;
using Model.Client;
using GarsaVik.Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
namespace Client.DataLayer
{
    /// <summary>
    /// Only the account-specific methods below do work; the generic ClientAccount members FindBy,
    /// FindAll, Add, Update and Remove all throw the exception returned by
    /// EmulatorLoaderTreeNodeEditor.FreeDatabase.
    /// </summary>
    internal sealed class ClientAccountRepository : DataLayerRepositoryBase, IClientTradeAccountRepository, MethodOptionsFunctionType<ClientAccount>, PageResolverFunctionType<ClientAccount>
    {
        private const string lastTimestampPosKey = "LastTimestampPos";

        private const string lastTimestampTransferLogKey = "LastTimestampTransferLog";

        /// <summary>
        /// Held for the whole body of SavePositions and PrintToolbox, so on one instance those two
        /// writes never run at the same time, whether they are two calls of the same method or one
        /// call of each.
        /// </summary>
        private readonly object syncRoot = new object();

        public ClientAccountRepository(IDbConnectionFactory options, IEventManager context) : base(options, context)
        {
        }

        public void InsertTrailingStop(Guid serviceId, PositionTrailingStop trailingStop)
        {
            // The stop and the service id are mapped together, so the stored row carries the
            // owning service; the result is then bound as the insert query's parameters.
            var server = TrailingStopMapper.FreeDatabase(trailingStop, serviceId);
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                var query = TrailingStopQueryFactory.CreateInsertQuery();
                var param = query.FreeComponent(server);
                // Runs without a transaction; the value ClearSymbol returns is not looked at, so
                // the caller is not told how many rows were written.
                SqlQueryExtensions.ClearSymbol(connection, param, null, true, null, null);
            }
        }

        public void DeleteTrailingStop(Guid serviceId, PositionTrailingStop trailingStop)
        {
            var server = TrailingStopMapper.FreeDatabase(trailingStop, serviceId);
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                // Same steps as InsertTrailingStop with the delete query; the result kept in x is
                // never inspected.
                var query = TrailingStopQueryFactory.CreateDeleteQuery();
                var param = query.FreeComponent(server);
                var x = SqlQueryExtensions.ClearSymbol(connection, param, null, true, null, null);
            }
        }

        public void UpdateTrailingStop(Guid serviceId, PositionTrailingStop trailingStop)
        {
            var server = TrailingStopMapper.FreeDatabase(trailingStop, serviceId);
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                // Same steps as InsertTrailingStop with the update query; as in
                // DeleteTrailingStop, the result in x is not checked.
                var query = TrailingStopQueryFactory.CreateUpdateQuery();
                var param = query.FreeComponent(server);
                var x = SqlQueryExtensions.ClearSymbol(connection, param, null, true, null, null);
            }
        }

        public PositionTrailingStop[] GetTrailingStops(Guid serviceId)
        {
            IEnumerable<TrailingStopDTO> definitions;
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                var query = TrailingStopQueryFactory.CreateSelectQuery();
                var param = query.FreeComponent(serviceId);
                // Selects the trailing stops bound to this service id; each DTO is then turned
                // into a PositionTrailingStop by ToTrailingStop and collected into an array.
                definitions = SqlQueryExtensions.FreeDatabase<TrailingStopDTO>(connection, param, null, true, null, null);
            }
            return definitions
                .Select(ToTrailingStop)
                .ToArray();
        }

        /// <summary>
        /// Reads one page (n, size, orderBy, sortOrder) of joined position/order rows and groups
        /// the orders under their positions. Positions are buffered in a dictionary keyed by
        /// position Id and handed out in batches: each batch is converted and passed to the
        /// optional forceLogin callback with isLast false, and whatever remains after the query
        /// goes out with isLast true. The returned array holds every batch in the order it was
        /// flushed.
        /// </summary>
        public Task<ClientPosition[]> GetPositionsPage(Guid serviceId, int n, int size, string orderBy, string sortOrder, Action<ClientPosition[], Guid, bool> forceLogin = null)
            => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
            {
                var results = new List<ClientPosition>();
                var dictionary = new Dictionary<Guid, PositionDTO>();
                // 抽出
                var query = PositionQueryFactory.SortProcess();
                using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
                {
                    var param = query.ClearSymbol(serviceId, n, size, orderBy, sortOrder);
                    PaneLayout.UncheckPage<PositionDTO, OrderDTO, PositionDTO>(connection, param.Sql, (ps, os) =>
                    {
                        // Rows for which SelectionSetTreeNodeEditor.FreeDatabase(ps.AccountId,
                        // serviceId) is true are dropped by returning null, so neither the
                        // position nor its order is buffered.
                        if (SelectionSetTreeNodeEditor.FreeDatabase(ps.AccountId, serviceId))
                        {
                            return null;
                        }
                        PositionDTO p = null;
                        // When this lookup for ps.Id fails, the row begins a position not yet
                        // buffered, and ps itself becomes the instance its later orders are added
                        // to.
                        if (!DockingPaneConverterTreeNodeEditor.FreeDatabase(dictionary, ps.Id, ref p))
                        {
                            // The buffer is flushed just before a new position is added. For
                            // example, with size 2, if the compared value is 2 when a third
                            // distinct position arrives, the two buffered positions are converted
                            // and sent with isLast false, the dictionary is passed to
                            // BuilderOptionsTreeNodeEditor.FreeDatabase, and the third position
                            // starts the next batch.
                            if (ConfigConverterTreeNodeEditor.FreeDatabase(dictionary) >= size)
                            {
                                results.AddRange(ConvertPositions(forceLogin, dictionary, serviceId, false));
                                BuilderOptionsTreeNodeEditor.FreeDatabase(dictionary);
                            }
                            p = ps;
                            BuilderProviderTreeNodeEditor.FreeDatabase(dictionary, ps.Id, p);
                        }
                        // Orders is created on first use, so every position that reaches the
                        // buffer has a non-null list, which ToPosition relies on when it maps
                        // dto.Orders.
                        if(p.Orders == null)
                        {
                            p.Orders = new List<OrderDTO>();
                        }
                        // Each joined row adds exactly one order to its position, so a position
                        // with three orders arrives as three rows and ends with three entries.
                        p.Orders.Add(os);
                        return p;
                    }, param.QueryParams, null, true, PackageEditorTreeNodeEditor.FreeDatabase(21616), null, null);
                }
                // 残りの変換
                results.AddRange(ConvertPositions(forceLogin, dictionary, serviceId, true));
                // コレクションの返却
                return results.ToArray();
            });

        /// <summary>
        /// 抽出引数から<see cref="PositionDTO"/>コレクションを、<see cref="ClientPosition"/>コレクションへ変換して返却する
        /// </summary>
        /// <param name="forceLogin"></param>
        /// <param name="dictionary">Key: PositionDTO.Id</param>
        /// <returns></returns>
        private static IEnumerable<ClientPosition> ConvertPositions(Action<ClientPosition[], Guid, bool> forceLogin, Dictionary<Guid, PositionDTO> dictionary, Guid serviceId, bool isLast)
        {
            // Every buffered position is converted through ToPosition. The callback then gets the
            // converted array, the service id and the isLast flag; ?.Invoke skips the call when no
            // callback was given.
            var results = dictionary.Values.Select(ToPosition).ToArray();
            forceLogin?.Invoke(results, serviceId, isLast);
            return results;
        }

        /// <summary>
        /// Writes positions and their orders in chunks of 200, each chunk in its own transaction,
        /// with the input first sorted ascending by TimestampTokens.FreeDatabase of each timestamp.
        /// For example, 450 positions give chunks of 200, 200 and 50; the fourth pass takes an
        /// empty chunk and leaves the loop.
        /// </summary>
        public Task SavePositions(Guid serviceId, IEnumerable<ClientPosition> updated)
            => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
            {
                lock (syncRoot)
                {
                    var positionQuery = PositionQueryFactory.ShowPane();
                    var orderQuery = OrderQueryFactory.ClearSymbol();
                    var positionQuery2 = PositionQueryFactory.SplitAddin();
                    IDbTransaction transaction = null;
                    var sorted = updated.OrderBy(x => TimestampTokens.FreeDatabase(x.Timestamp)).ToArray();
                    var skip = 0;
                    using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
                    {
                        while (true)
                        {
                            // skip advances only after a commit, so the loop walks the sorted
                            // array in order. An empty input yields an empty first chunk and
                            // nothing is written.
                            var chunk = sorted.Skip(skip).Take(200).ToArray();
                            if (!chunk.Any())
                            {
                                break;
                            }
                            try
                            {
                                transaction = connection.BeginTransaction();
                                // ポジション情報
                                var positions = chunk.Select(x => PositionMapper.FreeDatabase(x));
                                // The same mapped positions are written twice, once with
                                // positionQuery and once with positionQuery2, inside the chunk's
                                // transaction.
                                var affected = PaneLayout.IncreaseXmlFile(connection, positionQuery.FreeComponent().Sql, positions, transaction, null, null);
                                PaneLayout.IncreaseXmlFile(connection, positionQuery2.FreeComponent().Sql, positions, transaction, null, null);
                                // 注文情報
                                var rows = new List<OrderDTO>();
                                // Orders of all positions in the chunk are collected into one list
                                // and written in a single call within the same transaction as
                                // their positions. A position whose Orders is null makes Select
                                // throw here, which rolls back the chunk.
                                for (var i = 0; i < chunk.Length; i++)
                                {
                                    rows.AddRange(chunk[i].Orders.Select(ToOrderDto));
                                }
                                var affectedOrders = PaneLayout.IncreaseXmlFile(connection, orderQuery.FreeComponent().Sql, rows, transaction, null, null);
                                transaction.Commit();
                                skip += 200;
                            }
                            catch
                            {
                                // Only the current chunk is rolled back; chunks committed in
                                // earlier passes stay stored. The exception is then rethrown to
                                // the caller.
                                if (transaction != null)
                                {
                                    transaction.Rollback();
                                }
                                throw;
                            }
                        }
                    }
                }
            });

        /// <summary>
        /// Update内部処理
        /// </summary>
        public Task SavePositionsTimestamp(Guid serviceId, long timestamp)
            => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
            {
                // Stores the position sync timestamp for the service, using the same setting key
                // that QuoteComponent reads first.
                using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
                {
                    // 保存済みタイムスタンプの取得
                    var ts = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(21621) + serviceId, connection);
                    if (ts != null)
                    {
                        var currentTimestamp = MenuItemStackTreeNodeEditor.FreeDatabase(ts);
                        // The stored value never moves backwards. For example, with 500 stored, a
                        // call with 400 returns without saving, while a call with 500 or 600
                        // overwrites it, because equal values are not rejected.
                        if (currentTimestamp > timestamp)
                        {
                            return;
                        }
                    }
                    // タイムスタンプの保存
                    UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(21621) + serviceId, DeploymentInvokerTreeNodeEditor.FreeDatabase(ref timestamp), connection);
                }
            });

        public Task<MoneyTransferLog[]> GetMoneyTransferLogs(Guid serviceId)
            => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
            {
                var results = new List<MoneyTransferLog>();
                var query = MoneyTransferLogQueryFactory.FreeComponent();
                using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
                {
                    // 抽出
                    var param = query.FreeComponent(serviceId);
                    // Selects the service's transfer-log rows and maps each through
                    // ToMoneyTransferLog; an empty result gives an empty array.
                    var transfers = SqlQueryExtensions.FreeDatabase<MoneyTransferLogDTO>(connection, param, null, true, null, null);
                    results.AddRange(transfers.Select(ToMoneyTransferLog));
                }
                return results.ToArray();
            });

        /// <summary>
        /// Saves transfer logs and the service's transfer-log timestamp under one transaction, per
        /// log running the first command and, when it reports zero rows, the second command. Any
        /// failure rolls back the logs written so far and rethrows.
        /// </summary>
        public Task SaveMoneyTransferLogs(Guid serviceId, IEnumerable<MoneyTransferLog> logs)
        => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
        {
            var command = MoneyTransferLogQueryFactory.ClearSymbol();
            var command2 = MoneyTransferLogQueryFactory.FreeDatabase();
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                IDbTransaction tarn = null;
                try
                {
                    tarn = connection.BeginTransaction();
                    // The input is materialized once (an IList is reused as is) because it is
                    // enumerated twice: once for the timestamp and once for the per-log writes.
                    var collection = logs as IList<MoneyTransferLog> ?? logs.ToList();
                    // タイムスタンプの保存
                    var timestamp = TimestampTokens.FreeDatabase(TimestampTokens.ClearSymbol(collection));
                    UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(21654) + serviceId, timestamp.ToString(), connection);
                    foreach (var frame in collection)
                    {
                        // 組み立て
                        var log = MoneyTransferLogMapper.FreeDatabase(frame, serviceId);
                        // 挿入
                        var x = SqlQueryExtensions.ClearSymbol(connection, command.FreeComponent(log), tarn, true, null, null);
                        // Zero affected rows from command sends the same mapped log through
                        // command2, so each log costs one or two statements.
                        if (x == 0)
                        {
                            var y = SqlQueryExtensions.ClearSymbol(connection, command2.FreeComponent(log), tarn, true, null, null);
                        }
                    }
                    tarn.Commit();
                }
                catch
                {
                    if (tarn != null)
                    {
                        tarn.Rollback();
                    }
                    throw;
                }
            }
        });

        /// <summary>
        /// Returns the position timestamp and the transfer-log timestamp for the service, in that
        /// order. Each comes from its user setting; when the setting is missing, it is rebuilt from
        /// the maximum Timestamp of the stored rows and saved, so later calls read the setting
        /// directly.
        /// </summary>
        public Task<Tuple<long, long>> QuoteComponent(Guid serviceId)
        => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
        {
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                // ポジションのタイムスタンプ取得
                var ts = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(21621) + serviceId, connection);
                long posTimestamp;
                if (ts == null)
                {
                    // 最大値取得
                    var query = PositionQueryFactory.SortProcess();
                    var positions = SqlQueryExtensions.FreeDatabase<PositionDTO>(connection, query.FreeComponent(serviceId), null, true, null, null);
                    // Max over a nullable selector ignores nulls and gives null for an empty or
                    // all-null result. For example, timestamps 10, null and 30 give 30, which is
                    // saved and returned; with no rows the result is 0 and nothing is saved, so
                    // the next call queries again.
                    var timestamp = positions.Max(x => x.Timestamp);
                    if (timestamp.HasValue)
                    {
                        posTimestamp = timestamp.Value;
                        // タイムスタンプの保存
                        UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(21621) + serviceId, PaneStackTreeNodeEditor.FreeDatabase(ref posTimestamp, DirectoryListTreeNodeEditor.FreeDatabase()), connection);
                    }
                    else
                    {
                        posTimestamp = 0L;
                    }
                }
                else
                {
                    // An existing setting is parsed with MenuItemStackTreeNodeEditor.FreeDatabase,
                    // the same parser SavePositionsTimestamp uses for its comparison.
                    posTimestamp = MenuItemStackTreeNodeEditor.FreeDatabase(ts);
                }
                // 入出金履歴のタイムスタンプ取得
                ts = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(21654) + serviceId, connection);
                long trailTimestamp;
                if (ts == null)
                {
                    // 最大値取得
                    var query = MoneyTransferLogQueryFactory.FreeComponent();
                    var trailings = SqlQueryExtensions.FreeDatabase<PositionDTO>(connection, query.FreeComponent(serviceId), null, true, null, null);
                    // Same rule as for positions: the largest non-null Timestamp is saved under
                    // the transfer-log key, or 0 is returned and no setting is written.
                    var timestamp = trailings.Max(x => x.Timestamp);
                    if (timestamp.HasValue)
                    {
                        trailTimestamp = timestamp.Value;
                        // タイムスタンプの保存
                        UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(21654) + serviceId, PaneStackTreeNodeEditor.FreeDatabase(ref trailTimestamp, DirectoryListTreeNodeEditor.FreeDatabase()), connection);
                    }
                    else
                    {
                        trailTimestamp = 0L;
                    }
                }
                else
                {
                    trailTimestamp = MenuItemStackTreeNodeEditor.FreeDatabase(ts);
                }
                return Tuple.Create(posTimestamp, trailTimestamp);
            }
        });

        /// <summary>
        /// Runs updateQuery for each account and, when it reports zero rows, insertQuery, under
        /// syncRoot. No transaction is used, so accounts processed before an exception stay
        /// written.
        /// </summary>
        public Task PrintToolbox(IEnumerable<UserTradeAccount> accounts)
        => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
        {
            lock (syncRoot)
            {
                using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
                {
                    var updateQuery = AccountQueryFactory.FreeDatabase();
                    var insertQuery = AccountQueryFactory.FreeComponent();
                    foreach (var account in accounts)
                    {
                        var dto = AccountMapper.FreeComponent(account);
                        var affected = SqlQueryExtensions.ClearSymbol(connection, updateQuery.FreeComponent(dto), null, true, null, null);
                        if (affected == 0)
                        {
                            var inserted = SqlQueryExtensions.ClearSymbol(connection, insertQuery.FreeComponent(dto), null, true, null, null);
                        }
                    }
                }
            }
        });

        /// <summary>
        /// 削除
        /// </summary>
        public void DeleteAccounts(IEnumerable<Guid> ids, IDbConnection connection)
        {
            // param設定
            var query = AccountQueryFactory.ClearSymbol();
            // 一つ一つ処理する
            foreach (var id in ids)
            {
                // Runs one command per id on the caller's connection with no transaction; an empty
                // ids sequence issues no commands.
                var param = query.FreeComponent(id);
                var affected = SqlQueryExtensions.ClearSymbol(connection, param, null, true, null, null);
            }
        }

        public IEnumerable<AccountDTO> GetStoredAccounts(IDbConnection connection)
        {
            List<AccountDTO> alreadyExistingAccounts;
            var param = AccountQueryFactory.SortProcess();
            // ToList reads all account rows while the caller's connection is still open, so the
            // result stays usable after that connection is disposed.
            alreadyExistingAccounts = SqlQueryExtensions.FreeDatabase<AccountDTO>(connection, param.GetAll(), null, true, null, null).ToList();
            return alreadyExistingAccounts;
        }

        /// <summary>
        /// Deletes stored accounts whose ids are missing from the given list. For example, stored
        /// {A, B, C} and given {B, D} deletes A and C; D is not added here. An empty list returns
        /// at once, so it never deletes every stored account.
        /// </summary>
        public Task ReplacePciture(IEnumerable<UserTradeAccount> accounts)
        => TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), () =>
        {
            if (!accounts.Any())
            {
                return;
            }
            using (var connection = this.versionList.ReduceAssistant(DataBaseType.Client))
            {
                // 既に存在しているアカウントのみを抽出する
                var alreadyExistingAccounts = this.GetStoredAccounts(connection);
                var alreadyExistingAccountIds = alreadyExistingAccounts.Select(x => x.Id);
                var deleteAccountIds = alreadyExistingAccountIds.Except(accounts.Select(x => x.Id)).ToList();
                if (deleteAccountIds.Count() > 0)
                {
                    this.DeleteAccounts(deleteAccountIds, connection);
                }
            }
        });

        public ClientAccount FindBy(Guid key)
            => throw EmulatorLoaderTreeNodeEditor.FreeDatabase();

        public IEnumerable<ClientAccount> FindAll()
            => throw EmulatorLoaderTreeNodeEditor.FreeDatabase();

        public void Add(ClientAccount item)
            => throw EmulatorLoaderTreeNodeEditor.FreeDatabase();

        public void Update(ClientAccount item)
            => throw EmulatorLoaderTreeNodeEditor.FreeDatabase();

        public void Remove(ClientAccount item)
            => throw EmulatorLoaderTreeNodeEditor.FreeDatabase();

        /// <summary>
        /// ポジションの一括アップロード
        /// </summary>
        public static void BulkUploadPositions(string connectionString, string tableName, IList<ClientPosition> alreadyExistingTrailings)
        {
            // Copies the positions to tableName in one SqlBulkCopy write, using the given
            // connection string rather than the repository's connection.
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connectionString))
            {
                GroupLayoutTreeNodeEditor.FreeDatabase(bulkCopy, OutlineQueueTreeNodeEditor.FreeDatabase(alreadyExistingTrailings));
                // バルクコピーの書込先テーブルを設定
                bulkCopy.DestinationTableName = tableName;
                // The DataTable gets one column per public property of ClientPosition, named by
                // FunctionLayoutTreeNodeEditor.FreeDatabase, with the same name mapped on both the
                // source and destination side.
                var serverTable = new DataTable();
                var structureProperties = TypeDescriptor.GetProperties(typeof(ClientPosition));
                foreach (PropertyDescriptor propertyDescriptor in structureProperties)
                {
                    var columns = serverTable.Columns;
                    var columnName = FunctionLayoutTreeNodeEditor.FreeDatabase(propertyDescriptor);
                    // Nullable property types are unwrapped to their underlying type because
                    // DataColumn does not accept Nullable<T>; for example, a long? property
                    // becomes a long column.
                    var columnType = Nullable.GetUnderlyingType(propertyDescriptor.PropertyType) ?? propertyDescriptor.PropertyType;
                    var column = columns.Add(columnName, columnType);
                    // 組み立て処理
                    var columnMapping = bulkCopy.ColumnMappings.Add(FunctionLayoutTreeNodeEditor.FreeDatabase(propertyDescriptor), FunctionLayoutTreeNodeEditor.FreeDatabase(propertyDescriptor));
                }
                foreach (var alreadyExistingTrailing in alreadyExistingTrailings)
                {
                    var row = serverTable.NewRow();
                    foreach (PropertyDescriptor property in structureProperties)
                    {
                        // 構造体が持つ値がNULLの場合の挿入値
                        row[FunctionLayoutTreeNodeEditor.FreeDatabase(property)] = property.GetValue(alreadyExistingTrailing) ?? DBNull.Value;
                    }
                    // テーブルに行を追加する
                    serverTable.Rows.Add(row);
                }
                // DBへの書き出し
                bulkCopy.WriteToServer(serverTable);
            }
        }

        /// <summary>
        /// <see cref="TrailingStopDTO"/>から<see cref="PositionTrailingStop"/>へ変換
        /// </summary>
        /// <param name="dto"></param>
        /// <returns><see cref="PositionTrailingStop"/></returns>
        private static PositionTrailingStop ToTrailingStop(TrailingStopDTO dto)
            => TrailingStopMapper.FreeComponent(dto);

        /// <summary>
        /// <see cref="PositionDTO"/>から<see cref="ClientPosition"/>へ変換
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        private static ClientPosition ToPosition(PositionDTO dto)
        {
            // Every order DTO is mapped through ToOrder before the position itself is built, so
            // the resulting ClientPosition carries its full order list.
            var orders = dto.Orders.Select(ToOrder).ToList();
            return PositionMapper.FreeComponent(dto, orders);
        }

        /// <summary>
        /// <see cref="OrderDTO"/>から<see cref="PositionOrder"/>へ変換
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        private static PositionOrder ToOrder(OrderDTO dto)
            => OrderMapper.FreeComponent(dto);

        /// <summary>
        /// <see cref="PositionOrder"/>から<see cref="OrderDTO"/>へ変換
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private static OrderDTO ToOrderDto(PositionOrder order)
            => OrderMapper.FreeDatabase(order);

        /// <summary>
        /// <see cref="MoneyTransferLogDTO"/>から<see cref="MoneyTransferLog"/>へ変換
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        private static MoneyTransferLog ToMoneyTransferLog(MoneyTransferLogDTO dto)
            => MoneyTransferLogMapper.FreeComponent(dto);
    }
}
