/*
 * Disposable unit of work with asynchronous Commit and Rollback operations.
 */
using System;
using System.Threading.Tasks;

namespace Model
{
    public interface IUnitOfWork : IDisposable
    {
        Task Commit();

        Task Rollback();
    }
}
