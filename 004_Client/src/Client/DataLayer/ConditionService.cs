using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client.DataLayer;
using GarsaVik.Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Base;
using GarsaVik.Model.Client.Composite.Strategy;
using GarsaVik.Model.Client.Strategy;
using GarsaVik.Model.Client.ValueType;

namespace Client.DataLayer
{
    internal sealed class ConditionService : StubAttribute, IServerOptions, IMethodOptions<IComponentTreeModel>, IPageResolver<IComponentTreeModel>
    {
        private readonly object syncRoot = new object();

        public ConditionService(DeviceOptions settings, MemorySet memorySet)
            : base(settings, memorySet)
        {
        }
        public Task<IComponentTreeModel[]> LoadAllAsync()
        {
            return InventoryOptions.RunAsync(CancellationToken.None, this.LoadAll);
        }
        public Task SaveAsync(IComponentTreeModel model)
        {
            // Saving runs in the background with no way to cancel it.
            return InventoryOptions.RunAsync<int>(CancellationToken.None, () => this.Save(model));
        }

        public IComponentTreeModel FindBy(Guid key)
        {
            // Only the async load and save are supported; the synchronous repository members all
            // throw.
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

        private IComponentTreeModel[] LoadAll()
        {
            using (var dbContext = base.settings.CreateConnection(DataBaseType.Client))
            {
                var queryEditor = ConditionEditorFactory.CreateQueryEditor();
                var conditionDTOs = DbExecutor.Query<ToolStyleDTO>(dbContext, queryEditor.CreateSelect()).ToArray();

                // The result array is sized from the query, so an empty table gives an empty array
                // rather than null.
                var list = new IComponentTreeModel[conditionDTOs.Length];

                var index = 0;
                foreach (var condition in conditionDTOs)
                {
                    list[index] = condition.ToModel();
                    index++;
                }
                return list;
            }
        }

        private int Save(IComponentTreeModel model)
        {
            int count = 0;
            using (var dbContext = base.settings.CreateConnection(DataBaseType.Client))
            {
                var insertEditor = ConditionEditorFactory.CreateInsertEditor();
                var updateEditor = ConditionEditorFactory.CreateUpdateEditor();
                // The lock keeps the update-then-insert pair together, so two saves of the same
                // condition cannot both find no row and both insert.
                lock (this.syncRoot)
                {

                    var conditionDTO = model.ToDTO();
                    // Update first, then insert only if no row matched, so one call both creates
                    // and overwrites a condition.
                    int rv = DbExecutor.Execute(dbContext, updateEditor.CreateUpdate(conditionDTO));

                    if (rv == 0)
                    {
                        count += DbExecutor.Execute(dbContext, insertEditor.CreateInsert(conditionDTO));
                    }
                }
                // Only inserted rows are counted, so a save that updated an existing row returns
                // 0.
                return count;
            }
        }
    }
}
