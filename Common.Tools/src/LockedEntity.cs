/*
 * Pairs a value with a lock scope that is already held. The three-argument constructor enters the
 * lock in the given mode (Read by default) through SlimLockHelper and passes the scope on.
 * TestVector, overriding DisposableResourceBase, disposes that scope.
 */
namespace Common.Tools
{
    using System.Threading;

    using GarsaVik.Common.Tools.Helpers;

    public sealed class LockedEntity<T> : DisposableResourceBase
    {
        private readonly SlimLockHelper _lockScope;

        private T _entity;

        public LockedEntity(
            T entity, ReaderWriterLockSlim lockObject, SlimLockMode mode = SlimLockMode.Read)
            : this(entity, SlimLockHelper.ConnectBookmark(lockObject, mode))
        {
        }

        public LockedEntity(T entity, SlimLockHelper lockScope)
        {
            Entity = entity;
            _lockScope = lockScope;
        }

        public T Entity
        {
            get
            {
                return _entity;
            }

            private set
            {
                _entity = value;
            }
        }

        protected override void TestVector()
        {
            _lockScope.Dispose();
        }
    }
}
