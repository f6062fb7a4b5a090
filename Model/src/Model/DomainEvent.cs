using System;

namespace Model
{
    /// <summary>
    /// Base of the messages passed through the domain event manager; each carries the UTC time it
    /// was created at.
    /// </summary>
    public abstract class DomainEvent : ITimedMessage
    {
        protected DomainEvent()
        {
            Time = DateTime.UtcNow;
        }

        public DateTime Time { get; private set; }
    }
}
