using System;
using System.Collections.Generic;
using System.Threading;
using Model;

namespace Client.DataLayer
{
    /// <summary>
    /// Base for data providers. It hands out one cached provider per provider type, keyed in
    /// registeredRepositories.
    /// </summary>
    public abstract class RepositoryFactoryBase : ConditionAttributeFunctionType
    {
        protected readonly IDbConnectionFactory dbConnectionFactory;
        protected readonly IEventManager domainEventService;
        protected abstract TProvider CreateRepository<TProvider, TInstrument>() where TProvider : class, PageResolverFunctionType<TInstrument> where TInstrument : class, IAggregateRoot;

        protected RepositoryFactoryBase(IDbConnectionFactory deviceOptions, IEventManager memorySet)
        {
            dbConnectionFactory = deviceOptions;
            domainEventService = memorySet;
        }

        /// <summary>
        /// This is a double-checked lookup. A cached provider is returned from a short check under the lock.
        /// On a miss the cache is checked again under the lock, so only one thread at a time
        /// reaches CreateRepository.
        /// </summary>
        public TProvider ShowResource<TProvider, TInstrument>() where TProvider : class, PageResolverFunctionType<TInstrument> where TInstrument : class, IAggregateRoot
        {
            object lockObject = null;
            var providerType = typeof(TProvider);
            lock (@lock)
            {
                if (registeredRepositories.ContainsKey(providerType))
                {
                    return registeredRepositories[providerType] as TProvider;
                }
            }
            var lockTaken = false;
            try
            {
                // Assigning lockObject in the same call as Enter lets finally release exactly the
                // object taken, and only when lockTaken reports success.
                Monitor.Enter(lockObject = @lock, ref lockTaken);
                if (registeredRepositories.ContainsKey(providerType))
                {
                    return registeredRepositories[providerType] as TProvider;
                }
                // The result of CreateRepository is returned as is. This method itself adds nothing to
                // registeredRepositories.
                return CreateRepository<TProvider, TInstrument>();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        protected readonly Dictionary<Type, PageResolverFunctionType<IAggregateRoot>> registeredRepositories = new Dictionary<Type, PageResolverFunctionType<IAggregateRoot>>();

        private readonly object @lock = new object();

        /// <summary>
        /// This overload always throws, whatever processManager holds.
        /// </summary>
        public TProvider ShowResource<TProvider, TInstrument>(ProcessManagerFunctionType processManager) where TProvider : class, PageResolverFunctionType<TInstrument> where TInstrument : class, IAggregateRoot
        {
            throw new Exception("Объект должен реализовывать интерфейс IInstrumentProvider");
        }
    }
}
