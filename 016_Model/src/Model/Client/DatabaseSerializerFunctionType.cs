namespace Model.Client
{
    /// <summary>
    /// New ticks of one instrument, published on that instrument's channel.
    /// </summary>
    public sealed class DatabaseSerializerFunctionType : DomainEvent
    {
        public DatabaseSerializerFunctionType(Tick[] ticks)
        {
            rootCaption = ticks;
        }

        public readonly Tick[] rootCaption;
    }
}
