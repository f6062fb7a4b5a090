namespace Model.Client
{
    /// <summary>
    /// The instrument repository, the same type as <see cref="IRecordRepository"/>.
    /// </summary>
    public interface IInstrumentRepository : IRecordRepository
    {
    }
}
