using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// The signals processor: the price alerts of the current trade account, kept up to date, and
    /// their creation and removal; it announces them with the signal events.
    /// </summary>
    public interface ISignalsProcessor
    {
        IEnumerable<Signal> Signals { get; }

        Task<SoundSignal> CreatePopup(Guid instrumentId, SignalCondition condition, double targetPrice, SoundType soundType,
            int interval, int maxRepeats);

        Task<EmailSignal> CreateEmail(Guid instrumentId, SignalCondition condition, double targetPrice, string message, string email);

        Task<SmsSignal> CreateSms(Guid instrumentId, SignalCondition condition, double targetPrice, string message, string phone);

        Task RemoveSignal(Guid signalId);
    }
}
