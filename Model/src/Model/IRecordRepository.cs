/*
 * Instrument repository that adds an asynchronous lookup by a pair of Guids.
 */
using System;
using System.Threading.Tasks;

namespace Model
{
    public interface IRecordRepository : IRepository<Instrument>, IReadOnlyRepository<Instrument>
    {
        Task<Instrument> Find(System.Guid firstId, Guid secondId);
    }
}
