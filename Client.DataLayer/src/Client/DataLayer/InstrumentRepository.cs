/*
 * Saves Instrument records into two databases, Base and Client, and reads them back from Client.
 * Each public async method packs its arguments into a small private context object and passes that
 * object's method to InventoryOptions.RunAsync with no cancellation token. The context then calls
 * the synchronous overloads once per database. Every write runs inside a transaction on a
 * connection from the inherited factory, and a failure is rolled back, logged and rethrown as
 * ClientDbException. The generic repository members are not supported and throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using Model;
using Model.Client;
using NLog;

namespace Client.DataLayer
{
    internal sealed class InstrumentRepository : DataLayerRepositoryBase, XmlFileAttributeFunctionType, IInstrumentRepository, MethodOptionsFunctionType<Instrument>, PageResolverFunctionType<Instrument>
    {
        /// <summary>
        /// Taken around the whole check-then-insert pass of SaveInstruments, so passes on this
        /// instance run one at a time; SetInstrumentsFollowed and SplitWindow don't take it.
        /// </summary>
        private readonly object rootCaption = new object();

        public InstrumentRepository(IDbConnectionFactory versionList, IEventManager previousOutput)
            : base(versionList, previousOutput)
        {
        }

        /// <summary>
        /// Every caught database error is written to this logger before it is wrapped and rethrown.
        /// </summary>
        private static readonly Logger optionsHandle = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Saves to Base first and then to Client on a background task. The task's result is the
        /// Client insert count only, and if the Base save throws, Client is not touched.
        /// </summary>
        public Task<int> SaveInstruments(IEnumerable<Instrument> versionList)
        {
            Task<int> task;
            PartitionContext context = new PartitionContext();
            context.previousOutput = versionList;
            context.versionList = this;
            task = InventoryOptions.RunAsync<int>(CancellationToken.None, new Func<int>(context.ClearSymbol));
            return task;
        }

        /// <summary>
        /// For each add-in, the switch query used by SetInstrumentsFollowed runs first with the flag set, and
        /// the add-in is inserted only when that touches no row. An existing record is therefore
        /// only switched on, not rewritten. Returns the inserted count. Any failure rolls back
        /// every add-in in this database and is rethrown as ClientDbException.
        /// </summary>
        private int SaveInstruments(IEnumerable<Instrument> versionList, DataBaseType previousOutput)
        {
            int affected = 0;
            // Both query builders are fetched once and reused for every add-in in the loop.
            InsertInstrumentQuery insertQueries = InstrumentQueryFactory.UnregisterWindow();
            DiskStack updateQueries = InstrumentQueryFactory.DisposeProject();
            lock (rootCaption)
            {
                using (IDbConnection connection = this.versionList.ReduceAssistant(previousOutput))
                {
                    // One transaction spans the whole list, so in this database either every
                    // add-in is written or none is.
                    IDbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        foreach (Instrument addin in versionList)
                        {
                            // The affected-row count of the switch query tells whether the add-in
                            // already exists. Example: three add-ins where only the second is
                            // stored give counts 0, 1, 0, two inserts, and a return of 2.
                            int updated = SqlQueryExtensions.ClearSymbol(connection, updateQueries.FreeComponent(addin.Id, true), transaction);
                            if (updated == 0)
                            {
                                InstrumentDTO instrument = InstrumentMapper.FreeDatabase(addin);
                                // Only inserted rows are added to the result; rows that were
                                // switched on don't count.
                                affected += SqlQueryExtensions.ClearSymbol(connection, insertQueries.FreeComponent(instrument), transaction);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        optionsHandle.Error(ex.Message, ex);
                        throw new ClientDbException(ex.Message, ex);
                    }

                    // Commit sits after the catch, so it runs only when the loop finished without
                    // an exception.
                    transaction.Commit();
                }
            }

            return affected;
        }

        /// <summary>
        /// Applies the flag in Client first and then in Base on a background task; the returned
        /// count comes from the Base pass.
        /// </summary>
        public Task<int> SetInstrumentsFollowed(IEnumerable<Instrument> versionList, bool previousOutput)
        {
            Task<int> task;
            FunctionInfo context = new FunctionInfo();
            context.previousOutput = versionList;
            context.logDisposed = previousOutput;
            context.versionList = this;
            task = InventoryOptions.RunAsync<int>(CancellationToken.None, new Func<int>(context.SortProcess));
            return task;
        }

        /// <summary>
        /// Counts add-ins visited, not rows changed: an Id with no stored row still adds one. An
        /// empty list commits an empty transaction and returns 0. Unlike SaveInstruments, this pass
        /// takes no lock.
        /// </summary>
        public int SetInstrumentsFollowed(IEnumerable<Instrument> versionList, bool previousOutput, DataBaseType logDisposed)
        {
            int count = 0;
            using (IDbConnection connection = this.versionList.ReduceAssistant(logDisposed))
            {
                IDbTransaction transaction = connection.BeginTransaction();
                DiskStack updateQueries = new DiskStack();
                try
                {
                    foreach (Instrument addin in versionList)
                    {
                        SqlQueryExtensions.ClearSymbol(connection, updateQueries.FreeComponent(addin.Id, previousOutput), transaction);
                        count++;
                    }
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    optionsHandle.Error(ex.Message, ex);
                    throw new ClientDbException(ex.Message, ex);
                }

                transaction.Commit();
            }

            return count;
        }

        /// <summary>
        /// Runs the per-add-in query from both databases on a background task; see
        /// VectorList.ClearSymbol for the transaction handling.
        /// </summary>
        public Task SplitWindow(IEnumerable<Instrument> versionList)
        {
            VectorList context = new VectorList();
            context.previousOutput = versionList;
            context.versionList = this;
            return InventoryOptions.RunAsync(CancellationToken.None, new Action(context.ClearSymbol));
        }

        /// <summary>
        /// The caller owns the connection and transaction. This overload neither commits nor rolls
        /// back; it runs one query per add-in and lets any exception escape to the caller.
        /// </summary>
        public void SplitWindow(IEnumerable<Instrument> versionList, IDbConnection previousOutput, IDbTransaction logDisposed)
        {
            foreach (Instrument addin in versionList)
            {
                InstrumentDTO instrument = InstrumentMapper.FreeDatabase(addin);
                // The query builder is fetched afresh for each add-in rather than once per call.
                SqlQuery query = InstrumentQueryFactory.DisposeProject().FreeDatabase(instrument);
                SqlQueryExtensions.ClearSymbol(previousOutput, query, logDisposed);
            }
        }

        /// <summary>
        /// Loading runs on a background task; see LoadInstruments.
        /// </summary>
        public Task<Instrument[]> GetAllInstruments()
        {
            Task<Instrument[]> task = InventoryOptions.RunAsync<Instrument[]>(CancellationToken.None, new Func<Instrument[]>(LoadInstruments));
            return task;
        }

        /// <summary>
        /// This member and the generic repository members below are not supported; every call
        /// throws NotSupportedException.
        /// </summary>
        public Task<Instrument> Find(Guid versionList, Guid previousOutput)
        {
            throw new NotSupportedException();
        }

        public void Add(Instrument item)
        {
            throw new NotSupportedException();
        }

        public void Update(Instrument item)
        {
            throw new NotSupportedException();
        }

        public void Remove(Instrument item)
        {
            throw new NotSupportedException();
        }

        public Instrument FindBy(Guid key)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Instrument> FindAll()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads only from the Client database. The rows are buffered into a list so its count can
        /// size the result array, and each DTO is then mapped in row order together with the
        /// inherited previousOutput field.
        /// </summary>
        private Instrument[] LoadInstruments()
        {
            using (IDbConnection connection = versionList.ReduceAssistant(DataBaseType.Client))
            {
                SqlQuery query = InstrumentQueryFactory.TestVector().FreeDatabase();
                List<InstrumentDTO> instruments = SqlQueryExtensions.FreeDatabase<InstrumentDTO>(connection, query, null, true, null, null).ToList();
                Instrument[] result = new Instrument[instruments.Count];
                int index = 0;
                foreach (InstrumentDTO instrument in instruments)
                {
                    result[index] = InstrumentMapper.FreeComponent(instrument, previousOutput);
                    index++;
                }

                return result;
            }
        }

        /// <summary>
        /// Arguments captured for the async SaveInstruments: versionList is the owning repository,
        /// previousOutput the add-ins.
        /// </summary>
        private sealed class PartitionContext
        {
            public InstrumentRepository versionList;

            public IEnumerable<Instrument> previousOutput;
            public PartitionContext()
            {
            }

            public int ClearSymbol()
            {
                versionList.SaveInstruments(previousOutput, DataBaseType.Base);
                return versionList.SaveInstruments(previousOutput, DataBaseType.Client);
            }
        }

        /// <summary>
        /// Arguments captured for the async SetInstrumentsFollowed, including the flag in
        /// logDisposed.
        /// </summary>
        private sealed class FunctionInfo
        {
            public InstrumentRepository versionList;

            public IEnumerable<Instrument> previousOutput;

            public bool logDisposed;
            public FunctionInfo()
            {
            }

            public int SortProcess()
            {
                versionList.SetInstrumentsFollowed(previousOutput, logDisposed, DataBaseType.Client);
                return versionList.SetInstrumentsFollowed(previousOutput, logDisposed, DataBaseType.Base);
            }
        }

        /// <summary>
        /// Arguments captured for the async SplitWindow; versionList.versionList below is the
        /// repository's inherited connection factory.
        /// </summary>
        private sealed class VectorList
        {
            public InstrumentRepository versionList;

            public IEnumerable<Instrument> previousOutput;
            public VectorList()
            {
            }

            public void ClearSymbol()
            {
                // Both connections are opened and both transactions begun before any write. The
                // two databases are written under separate transactions and committed Client then
                // Base. On failure, both are rolled back before the error is logged and wrapped.
                using (IDbConnection clientConnection = versionList.versionList.ReduceAssistant(DataBaseType.Client))
                {
                    using (IDbConnection baseConnection = versionList.versionList.ReduceAssistant(DataBaseType.Base))
                    {
                        IDbTransaction clientTransaction = clientConnection.BeginTransaction();
                        IDbTransaction baseTransaction = baseConnection.BeginTransaction();
                        try
                        {
                            versionList.SplitWindow(previousOutput, clientConnection, clientTransaction);
                            versionList.SplitWindow(previousOutput, baseConnection, baseTransaction);
                            clientTransaction.Commit();
                            baseTransaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            clientTransaction.Rollback();
                            baseTransaction.Rollback();
                            optionsHandle.Error(ex.Message, ex);
                            throw new ClientDbException(ex.Message, ex);
                        }
                    }
                }
            }
        }
    }
}
