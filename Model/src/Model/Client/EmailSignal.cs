using System;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// A price alert sent as an e-mail.
    /// </summary>
    public sealed class EmailSignal : Signal
    {
        public EmailSignal(Guid id, Guid accountId, Guid instrumentId, SignalCondition condition, decimal price, DateTime serverTime,
            string message, string email)
            : base(id, accountId, instrumentId, condition, price, serverTime)
        {
            Message = message;
            Email = email;
        }

        public string Message { get; }

        public string Email { get; }
    }
}
