namespace Model.Client
{
    /// <summary>
    /// The terminal exits.
    /// </summary>
    public sealed class VectorSetFunctionType : DomainEvent
    {
    }
}
