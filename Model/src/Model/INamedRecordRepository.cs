/*
 * Currency repository that can also find a currency by its name.
 */
namespace Model
{
    public interface INamedRecordRepository : IRepository<Currency>, IReadOnlyRepository<Currency>
    {
        Currency FindByName(string name);
    }
}
