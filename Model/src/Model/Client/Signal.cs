using System;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// A price alert of the user: when the instrument's price meets the condition, the alert fires.
    /// </summary>
    public abstract class Signal
    {
        protected Signal(Guid id, Guid accountId, Guid instrumentId, SignalCondition condition, decimal price, DateTime serverTime)
        {
            Id = id;
            AccountId = accountId;
            InstrumentId = instrumentId;
            Condition = condition;
            Price = price;
            ServerTime = serverTime;
        }

        public Guid Id { get; }

        public Guid AccountId { get; }

        public Guid InstrumentId { get; }

        public SignalCondition Condition { get; }

        public decimal Price { get; }

        public DateTime ServerTime { get; }

        public decimal TargetPrice => Price;

        public NotificationType Type => this is SoundSignal ? NotificationType.Sound
            : this is SmsSignal ? NotificationType.Sms : NotificationType.Email;

        /// <summary>
        /// Whether the signal is still waiting for its price; it is cleared when the signal fires.
        /// </summary>
        public bool IsActual
        {
            get { return isActual; }
            set
            {
                if (isActual == value)
                    return;
                isActual = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool isActual = true;

        public event EventHandler IsActiveChanged;
    }
}
