/*
 * Builds signal view models from signal models and pairs each one with the instrument view model
 * that the injected instruments collection returns for the signal's instrument id. CreateSignalVm
 * picks the concrete view model from the signal's notification type. The three typed methods build
 * the same pairs directly, for callers that already hold the concrete model. All four methods do
 * the lookup before they construct anything.
 */
using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Signals;
using Model.Client;
using GarsaVik.Model.Client.Signals;

namespace GarsaVik.Client.ViewModel.Factory
{
    [Export(typeof(IFactorySignalVm))]
    public sealed class FactorySignalVm : IFactorySignalVm
    {
        /// <summary>
        /// The four creation methods share this collection, and this factory caches none of its
        /// lookups.
        /// </summary>
        private readonly IInstrumentsVm _instrumentsVm;

        public FactorySignalVm(IInstrumentsVm instrumentsVm)
        {
            _instrumentsVm = instrumentsVm;
        }
        public SignalVm CreateSignalVm(Signal model)
        {
            var instrumentVm = _instrumentsVm.GetInstrumentVm(model.InstrumentId);

            // The signal type decides both the concrete view model and the model cast; a model
            // whose runtime type does not match its Type throws InvalidCastException.
            switch (model.Type)
            {
                case NotificationType.Sound:
                    return new SignalSoundVm((SoundSignal)model, instrumentVm);
                case NotificationType.Sms:
                    return new SignalSmsVm((SmsSignal)model, instrumentVm);
                case NotificationType.Email:
                    return new SignalEmailVm((EmailSignal)model, instrumentVm);
            }

            // Reached for any notification type not listed above.
            throw new InvalidOperationException("Unknown signal type");
        }
        /// <summary>
        /// This gives the same result as the Email case of CreateSignalVm, but the parameter type
        /// replaces the switch and the runtime cast.
        /// </summary>
        public SignalEmailVm CreateEmailVm(EmailSignal model)
        {
            var instrumentVm = _instrumentsVm.GetInstrumentVm(model.InstrumentId);
            return new SignalEmailVm(model, instrumentVm);
        }
        public SignalSoundVm CreateSoundVm(SoundSignal model)
        {
            var instrumentVm = _instrumentsVm.GetInstrumentVm(model.InstrumentId);
            return new SignalSoundVm(model, instrumentVm);
        }
        public SignalSmsVm CreateSmsVm(SmsSignal model)
        {
            var instrumentVm = _instrumentsVm.GetInstrumentVm(model.InstrumentId);
            return new SignalSmsVm(model, instrumentVm);
        }
    }
}
