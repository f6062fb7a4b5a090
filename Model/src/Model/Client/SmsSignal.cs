using System;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// A price alert sent as an SMS.
    /// </summary>
    public sealed class SmsSignal : Signal
    {
        public SmsSignal(Guid id, Guid accountId, Guid instrumentId, SignalCondition condition, decimal price, DateTime serverTime,
            string message, string phone)
            : base(id, accountId, instrumentId, condition, price, serverTime)
        {
            Message = message;
            Phone = phone;
        }

        public string Message { get; }

        public string Phone { get; }
    }
}
