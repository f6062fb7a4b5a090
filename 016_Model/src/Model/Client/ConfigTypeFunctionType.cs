namespace Model.Client
{
    /// <summary>
    /// The margin call state of the trade account changed.
    /// </summary>
    public sealed class ConfigTypeFunctionType : DomainEvent
    {
        public ConfigTypeFunctionType(bool isMarginCall)
        {
            IsMarginCall = isMarginCall;
        }

        public bool IsMarginCall { get; private set; }
    }
}
