/*
 * Combines a standard-program binary repository and a per-user custom one behind one exported
 * interface. Writes and typed lookups are routed by the item's IsStandard flag. FindBy(Guid) tries
 * the custom store first and falls back to the standard one. Listing methods merge both stores
 * with a set union, which drops items that compare equal. The explicit IStandardTesterRepository
 * members ignore the flag and always target the standard store, after passing it through
 * SelectionStreamTreeNodeEditor.FreeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Client.Infrastructure;
using Client.ProgramSettings;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;
using Model;
using Model.Client;

namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    [Export(typeof(ITesterRepository))]
    public sealed class TesterRepository : ITesterRepository, IBinariesRepository, MethodOptionsFunctionType<ProgramBinary>, PageResolverFunctionType<ProgramBinary>, IStandardTesterRepository
    {
        /// <summary>
        /// Holds programs whose IsStandard is true; the facade creates and owns it.
        /// </summary>
        private readonly IBinariesRepository standardRepository;

        /// <summary>
        /// Holds the user's own programs; its working directory follows the current user.
        /// </summary>
        private readonly IBinariesRepository customRepository;

        /// <summary>
        /// Both inner stores get the same settings and event manager, so they react to the same
        /// events.
        /// </summary>
        public TesterRepository(IProgramSettings programSettings, IEventManager domainEventManager)
        {
            standardRepository = new StandardTesterRepository(programSettings, domainEventManager);
            customRepository = new CustomTesterRepository(programSettings, domainEventManager);
        }

        /// <summary>
        /// The facade is ready only when both stores are, so one uninitialised store makes it
        /// false.
        /// </summary>
        public bool IsInitialized
        {
            get { return standardRepository.IsInitialized && customRepository.IsInitialized; }
        }

        /// <summary>
        /// The custom store wins. If both hold the key, the custom binary is returned and the
        /// standard one is hidden. Returns null when neither store has the key.
        /// </summary>
        public global::Model.Client.ProgramBinary FindBy(Guid key)
        {
            global::Model.Client.ProgramBinary result = customRepository.FindBy(key);
            if (result == null)
            {
                result = standardRepository.FindBy(key);
            }
            return result;
        }

        public IEnumerable<global::Model.Client.ProgramBinary> FindAll()
        {
            // Union lists custom items first, then standard items not equal to one already
            // yielded. The merge is only enumerated when the caller iterates it.
            return customRepository.FindAll().Union(standardRepository.FindAll());
        }

        /// <summary>
        /// Each item goes to exactly one store, chosen by IsStandard. A null item throws when the
        /// flag is read.
        /// </summary>
        public void Add(global::Model.Client.ProgramBinary item)
        {
            if (item.IsStandard)
            {
                standardRepository.Add(item);
            }
            else
            {
                customRepository.Add(item);
            }
        }

        public void Update(global::Model.Client.ProgramBinary item)
        {
            if (item.IsStandard)
            {
                standardRepository.Update(item);
            }
            else
            {
                customRepository.Update(item);
            }
        }

        public void Remove(global::Model.Client.ProgramBinary item)
        {
            if (item.IsStandard)
            {
                standardRepository.Remove(item);
            }
            else
            {
                customRepository.Remove(item);
            }
        }
        
        /// <summary>
        /// Unlike the other merges, standard paths come first here. ToArray evaluates the union
        /// immediately and removes duplicate strings.
        /// </summary>
        public string[] GetFolderPaths()
        {
            return standardRepository.GetFolderPaths().Union(customRepository.GetFolderPaths()).ToArray();
        }
        
        /// <summary>
        /// Custom binaries come first, and any standard binary equal to one of them is dropped.
        /// </summary>
        public global::Model.Client.ProgramBinary[] GetByType(ProgramType type)
        {
            return customRepository.GetByType(type).Union(standardRepository.GetByType(type)).ToArray();
        }

        public void Update(TradeSystemInfo info)
        {
            if (info.IsStandard)
            {
                standardRepository.Update(info);
            }
            else
            {
                customRepository.Update(info);
            }
        }

        public void Update(IndicatorInfo info)
        {
            if (info.IsStandard)
            {
                standardRepository.Update(info);
            }
            else
            {
                customRepository.Update(info);
            }
        }

        /// <summary>
        /// No merging is done: only the store selected by isStandard is queried, so the other
        /// store's binaries are left out.
        /// </summary>
        public global::Model.Client.ProgramBinary[] GetByType(ProgramType type, bool isStandard)
        {
            if (isStandard)
            {
                return standardRepository.GetByType(type);
            }
            return customRepository.GetByType(type);
        }
        
        /// <summary>
        /// Reachable only through an IStandardTesterRepository reference. It targets the standard
        /// store even when info.IsStandard is false.
        /// </summary>
        void IStandardTesterRepository.Update(TradeSystemInfo info)
        {
            var repository = SelectionStreamTreeNodeEditor.FreeComponent(standardRepository);
            repository.Update(info);
        }
        
        void IStandardTesterRepository.Update(IndicatorInfo info)
        {
            var repository = SelectionStreamTreeNodeEditor.FreeComponent(standardRepository);
            repository.Update(info);
        }
        
        /// <summary>
        /// Like the explicit Update members, it calls SplitReference on the standard store whatever
        /// the info's flag.
        /// </summary>
        void IStandardTesterRepository.SplitReference(TradeSystemInfo info)
        {
            var repository = SelectionStreamTreeNodeEditor.FreeComponent(standardRepository);
            repository.SplitReference(info);
        }
        
        void IStandardTesterRepository.SplitReference(IndicatorInfo info)
        {
            var repository = SelectionStreamTreeNodeEditor.FreeComponent(standardRepository);
            repository.SplitReference(info);
        }
        
        /// <summary>
        /// Routed by the item's flag with no fallback, unlike FindBy(Guid). A custom item missing
        /// from the custom store yields whatever the custom store returns for it.
        /// </summary>
        public global::Model.Client.ProgramBinary FindBy(TradeSystemInfo item)
        {
            if(!item.IsStandard)
            {
                return customRepository.FindBy(item);
            }
            return standardRepository.FindBy(item);
        }

        public global::Model.Client.ProgramBinary FindBy(IndicatorInfo item)
        {
            if (!item.IsStandard)
            {
                return customRepository.FindBy(item);
            }
            return standardRepository.FindBy(item);
        }
    }
}
