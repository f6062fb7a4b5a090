using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;
using Model;
using Model.Client;

// ReSharper disable once CheckNamespace
namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    /// <summary>
    /// Tester setups kept as binary files: each holds the saved state of a trade system or an
    /// indicator, in its program type's folder, named by its id. The files are read again once the
    /// working folder changes, that is after a user change.
    /// </summary>
    public abstract class BinaryRepositoryBase : RepositoryBase, IBinariesRepository
    {
        private readonly List<ProgramBinary> items = new List<ProgramBinary>();
        private string loadedDir;

        protected BinaryRepositoryBase(global::Client.ProgramSettings.IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        public bool IsInitialized
        {
            get { return WorkingDir != null; }
        }

        private List<ProgramBinary> Items
        {
            get
            {
                if (loadedDir != WorkingDir)
                {
                    items.Clear();
                    items.AddRange(GetFolderPaths().SelectMany(Directory.GetFiles).Select(Read));
                    loadedDir = WorkingDir;
                }
                return items;
            }
        }

        public ProgramBinary FindBy(Guid key)
        {
            return Items.FirstOrDefault(item => item.Id == key);
        }

        public IEnumerable<ProgramBinary> FindAll()
        {
            return Items.ToArray();
        }

        public void Add(ProgramBinary item)
        {
            Write(item);
            Items.Add(item);
        }

        public void Update(ProgramBinary item)
        {
            Write(item);
            Items.RemoveAll(old => old.Id == item.Id);
            Items.Add(item);
        }

        public void Remove(ProgramBinary item)
        {
            File.Delete(GetFileName(item));
            Items.RemoveAll(old => old.Id == item.Id);
        }

        public string[] GetFolderPaths()
        {
            return new[] { GetDir(ProgramType.TradeSystem), GetDir(ProgramType.Indicator) };
        }

        public ProgramBinary[] GetByType(ProgramType type)
        {
            return Items.Where(item => item.Type == type).ToArray();
        }

        public void Update(TradeSystemInfo info)
        {
            Update(new TradeSystemBinary(info));
        }

        public void Update(IndicatorInfo info)
        {
            Update(new IndicatorBinary(info));
        }

        public ProgramBinary FindBy(TradeSystemInfo item)
        {
            return FindBy(item.Id);
        }

        public ProgramBinary FindBy(IndicatorInfo item)
        {
            return FindBy(item.Id);
        }

        private string GetFileName(ProgramBinary item)
        {
            return Path.Combine(GetDir(item.Type), item.Id.ToString());
        }

        private void Write(ProgramBinary item)
        {
            var tradeSystem = item as TradeSystemBinary;
            object state = tradeSystem != null
                ? (object)((IStateful<TradeSystemInfoState>)tradeSystem.TradeSystemInfo).GetState()
                : ((IStateful<IndicatorInfoState>)((IndicatorBinary)item).IndicatorInfo).GetState();
            using (var stream = File.Create(GetFileName(item)))
            {
                new BinaryFormatter().Serialize(stream, state);
            }
        }

        private static ProgramBinary Read(string fileName)
        {
            object state;
            using (var stream = File.OpenRead(fileName))
            {
                state = new BinaryFormatter().Deserialize(stream);
            }
            var tradeSystem = state as TradeSystemInfoState;
            return tradeSystem != null
                ? (ProgramBinary)new TradeSystemBinary(new TradeSystemInfo(tradeSystem))
                : new IndicatorBinary(new IndicatorInfo((IndicatorInfoState)state));
        }
    }
}
