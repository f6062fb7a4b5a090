using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// The signals processor: the price alerts of the trade account logged in to, read from the
    /// signal service at login, created and removed through it, and announced with the signal
    /// events.
    /// </summary>
    [Export(typeof(ISignalsProcessor))]
    public sealed class SignalsProcessor : ISignalsProcessor
    {
        private readonly IEventManager eventManager;
        private readonly IClientSignalService signalService;
        private readonly List<Signal> signals = new List<Signal>();
        private Guid accountId;

        public SignalsProcessor(IEventManager eventManager, IClientSignalService signalService)
        {
            this.eventManager = eventManager;
            this.signalService = signalService;
            eventManager.Subscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
        }

        public IEnumerable<Signal> Signals => signals.ToArray();

        public async Task<SoundSignal> CreatePopup(Guid instrumentId, SignalCondition condition, double targetPrice, SoundType soundType,
            int interval, int maxRepeats)
        {
            return Add(await signalService.AddSoundSignal(accountId, instrumentId, condition, targetPrice, soundType, interval, maxRepeats));
        }

        public async Task<EmailSignal> CreateEmail(Guid instrumentId, SignalCondition condition, double targetPrice, string message, string email)
        {
            return Add(await signalService.AddEmailSignal(accountId, instrumentId, condition, targetPrice, message, email));
        }

        public async Task<SmsSignal> CreateSms(Guid instrumentId, SignalCondition condition, double targetPrice, string message, string phone)
        {
            return Add(await signalService.AddSmsSignal(accountId, instrumentId, condition, targetPrice, message, phone));
        }

        public async Task RemoveSignal(Guid signalId)
        {
            await signalService.RemoveSignal(signalId);
            signals.RemoveAll(s => s.Id == signalId);
            eventManager.Publish(new SignalRemovedEvent(signalId));
        }

        private TSignal Add<TSignal>(TSignal signal) where TSignal : Signal
        {
            signals.Add(signal);
            eventManager.Publish(new SignalCreatedEvent(signal));
            return signal;
        }

        /// <summary>
        /// The signals of the account logged in before are dropped; those of the new account are
        /// announced as they arrive.
        /// </summary>
        private void OnAccountLoggedIn(AccountLoggedInEvent message)
        {
            accountId = message.Account.Id;
            signals.Clear();
            signalService.GetSignals().FreeDatabase(task =>
            {
                foreach (var signal in task.Result.Where(s => s.AccountId == accountId))
                    Add(signal);
            });
        }
    }
}
