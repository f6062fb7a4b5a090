using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// The signal service: the user's price alerts by sound, SMS and e-mail.
    /// </summary>
    public interface IClientSignalService
    {
        Task<SoundSignal> AddSoundSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice,
            SoundType signalType, int interval, int maxRepeats);

        Task<SmsSignal> AddSmsSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message, string phone);

        Task<EmailSignal> AddEmailSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message, string email);

        Task RemoveSignal(Guid signalId);

        Task<IEnumerable<Signal>> GetSignals();
    }
}
