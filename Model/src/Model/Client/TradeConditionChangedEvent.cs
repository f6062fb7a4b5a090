namespace Model.Client
{
    /// <summary>
    /// The trade conditions changed: all of them, or the instruments' activation.
    /// </summary>
    public sealed class TradeConditionChangedEvent : DomainEvent, IAccountChannelMessage
    {
        public TradeConditionChangedEvent(bool all, bool activationChanged)
        {
            All = all;
            ActivationChanged = activationChanged;
        }

        public bool All { get; private set; }

        public bool ActivationChanged { get; private set; }

        /// <summary>
        /// <see cref="ActivationChanged"/> under the name the callers use.
        /// </summary>
        public bool InstrumentsActivationStatusChanged => ActivationChanged;
    }
}
