namespace Model.Client
{
    /// <summary>
    /// The quotes server rejected an instrument.
    /// </summary>
    public sealed class MenuFactoryFunctionType : DomainEvent, IAccountChannelMessage
    {
    }
}
