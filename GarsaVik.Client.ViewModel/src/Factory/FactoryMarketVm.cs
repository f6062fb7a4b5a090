/*
 * Exported through MEF as the market factory, this builds instrument view models, and each one
 * receives the inherited domain event manager.
 */
using System.ComponentModel.Composition;
using Model;
using GarsaVik.Client.ViewModel.Market;

namespace GarsaVik.Client.ViewModel.Factory
{
    [Export(typeof(IFactoryMarketVm))]
    public sealed class FactoryMarketVm : BaseFactoryVm, IFactoryMarketVm
    {
        public FactoryMarketVm(IEventManager domainEventManager)
            : base(domainEventManager)
        {
        }

        public InstrumentVm CreateInstrumentVm(Instrument instrument)
        {
            return new InstrumentVm(instrument, DomainEventManager);
        }
    }
}
