namespace Model
{
    public interface INamedRecordRepository : IRepository<ActivityConverterFunctionType>, IReadOnlyRepository<ActivityConverterFunctionType>
    {
        /// <summary>
        /// Lookup by name is synchronous and returns one record.
        /// </summary>
        ActivityConverterFunctionType FindByName(string name);
    }
}
