using System;
using System.Threading.Tasks;

namespace Model
{
    public interface IRecordRepository : IRepository<AddinManagerFunctionType>, IReadOnlyRepository<AddinManagerFunctionType>
    {
        /// <summary>
        /// The lookup takes two Guids and completes asynchronously.
        /// </summary>
        Task<AddinManagerFunctionType> Find(System.Guid firstId, Guid secondId);
    }
}
