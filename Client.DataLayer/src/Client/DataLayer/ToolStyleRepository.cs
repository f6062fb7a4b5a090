/*
 * Reads and writes tool style records in the client database. NavigateStore loads every row and
 * maps each one to the model. ProcessResource saves one model by trying an update first and
 * inserting only when the update returns zero. Both run through InventoryOptions.RunAsync with
 * CancellationToken.None, so callers cannot cancel them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client.DataLayer;
using GarsaVik.Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client;
using Model;
using Model.Client;
using IComponentTreeModel = Model.Client.ToolStyle;

namespace Client.DataLayer
{
    internal sealed class ToolStyleRepository : DataLayerRepositoryBase, IToolsStyleRepository, MethodOptionsFunctionType<IComponentTreeModel>, PageResolverFunctionType<IComponentTreeModel>
    {
        /// <summary>
        /// Held around the update-then-insert pair so that two saves on this instance cannot both
        /// see zero updated and both insert.
        /// </summary>
        private readonly object syncRoot = new object();

        public ToolStyleRepository(IDbConnectionFactory settings, MemorySet memorySet)
            : base(settings, memorySet)
        {
        }
        public Task<IComponentTreeModel[]> NavigateStore()
        {
            return InventoryOptions.RunAsync(CancellationToken.None, this.LoadAll);
        }
        public Task ProcessResource(IComponentTreeModel model)
        {
            // The int from Save is returned as a plain Task, so callers learn only of completion
            // or failure.
            return InventoryOptions.RunAsync<int>(CancellationToken.None, () => this.Save(model));
        }

        /// <summary>
        /// These generic repository members throw; loading and saving go only through NavigateStore
        /// and ProcessResource.
        /// </summary>
        public IComponentTreeModel FindBy(Guid key)
        {
            throw new NotSupportedException();
        }
        public IEnumerable<IComponentTreeModel> FindAll()
        {
            throw new NotSupportedException();
        }
        public void Add(IComponentTreeModel item)
        {
            throw new NotSupportedException();
        }
        public void Update(IComponentTreeModel item)
        {
            throw new NotSupportedException();
        }
        public void Remove(IComponentTreeModel item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Opens a fresh client database context for each call and disposes it before returning; an
        /// empty table yields an empty array.
        /// </summary>
        private IComponentTreeModel[] LoadAll()
        {
            using (var dbContext = base.versionList.ReduceAssistant(DataBaseType.Client))
            {
                var queryEditor = ToolStyleQueryFactory.ReduceAssistant();
                var conditionDTOs = SqlQueryExtensions.FreeDatabase<ToolStyleDTO>(dbContext, queryEditor.FreeComponent()).ToArray();

                var list = new IComponentTreeModel[conditionDTOs.Length];

                var index = 0;
                foreach (var condition in conditionDTOs)
                {
                    list[index] = condition.FreeComponent();
                    index++;
                }
                return list;
            }
        }

        /// <summary>
        /// The count covers only the insert: if the update returns 1, count stays 0; if the update
        /// returns 0 and the insert returns 1, count is 1.
        /// </summary>
        private int Save(IComponentTreeModel model)
        {
            int count = 0;
            using (var dbContext = base.versionList.ReduceAssistant(DataBaseType.Client))
            {
                var insertEditor = ToolStyleQueryFactory.InsertDatabase();
                var updateEditor = ToolStyleQueryFactory.QuoteEditor();
                lock (this.syncRoot)
                {

                    var conditionDTO = model.FreeDatabase();
                    // The update runs before the insert so that an existing row is overwritten
                    // rather than duplicated.
                    int rv = SqlQueryExtensions.ClearSymbol(dbContext, updateEditor.FreeComponent(conditionDTO));

                    if (rv == 0)
                    {
                        count += SqlQueryExtensions.ClearSymbol(dbContext, insertEditor.FreeComponent(conditionDTO));
                    }
                }
                return count;
            }
        }
    }
}
