using System;
using Client.ProgramSettings;
using GarsaVik.Client.Infrastructure.Development.Compilation;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;
using Model;
using Model.Client;
using Path = System.IO.Path;

namespace Client.Infrastructure
{
    /// <summary>
    /// The standard tester setups, shipped beside the program; TesterRepository merges them with the
    /// user's.
    /// </summary>
    internal sealed class StandardTesterRepository : BinaryRepositoryBase, IStandardTesterRepository
    {
        private const string StandardTesterDirectory = "Tester";

        public StandardTesterRepository(IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        protected override void OnUserChanged()
        {
            base.OnUserChanged();
            BuildStructure();
        }

        protected override bool IsStandard
        {
            get { return true; }
        }

        protected override string WorkingDir
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StandardTesterDirectory); }
        }

        public void SplitReference(TradeSystemInfo info)
        {
            Add(new TradeSystemBinary(info));
        }

        public void SplitReference(IndicatorInfo info)
        {
            Add(new IndicatorBinary(info));
        }
    }
}
