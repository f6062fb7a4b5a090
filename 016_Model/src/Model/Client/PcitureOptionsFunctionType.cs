namespace Model.Client
{
    /// <summary>
    /// The server's swap file was updated.
    /// </summary>
    public sealed class PcitureOptionsFunctionType : DomainEvent, PackageSiteFunctionType
    {
    }
}
