namespace Model
{
    /// <summary>
    /// Something that carries a timestamp token, the same type as <see cref="ITimestamped"/>.
    /// </summary>
    public interface DomainServiceFunctionType : ITimestamped
    {
    }
}
