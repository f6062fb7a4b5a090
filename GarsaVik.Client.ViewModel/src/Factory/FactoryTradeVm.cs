/*
 * Builds active-position view models from the current trade account's lot scale and line setting,
 * the shared event manager and the instrument list. It then copies any trailing stop recorded for
 * the position onto the new view model.
 */
using System;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Trade;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Factory
{
    public sealed class FactoryTradeVm : BaseFactoryVm, IFactoryTradeVm
    {
        private readonly IClientTradeProcessor _clientTradeProcessor;
        private readonly InstrumentsVm _instrumentsVm;

        public FactoryTradeVm(IEventManager domainEventManager, IClientTradeProcessor clientTradeProcessor, InstrumentsVm instrumentsVm)
            : base(domainEventManager)
        {
            _clientTradeProcessor = clientTradeProcessor;
            _instrumentsVm = instrumentsVm;
        }

        public ActivePositionViewModel CreateActivePositionViewModel(Guid instrumentId, ClientPosition position, Action updateAcion)
        {
            // Without a current account there are no lot settings to read, so this returns null
            // and callers must check for it.
            if (!_clientTradeProcessor.HasCurrentAccount) return null;
            var lotScale = _clientTradeProcessor.Current.TradeAccountType.LotScale;
            var lotFormat = _clientTradeProcessor.Current.TradeAccountType.DisableLine;

            var activePos = new ActivePositionViewModel(instrumentId, position, lotScale, lotFormat, DomainEventManager, updateAcion, _instrumentsVm);

            var trailingStop = _clientTradeProcessor.Current.GetTrailingStop(position.Id);
            // -1 from GetTrailingStop is treated as having no trailing stop; any other value, for
            // example 15, is assigned to the view model.
            if (trailingStop != -1)
            {
                activePos.TrailingStop = trailingStop;
            }

            return activePos;
        }
    }
}
