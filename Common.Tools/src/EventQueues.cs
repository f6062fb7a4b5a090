/*
 * Entry point for choosing a kind of event queue. FreeComponent returns a provider with three
 * choices. FreeDatabase builds factories for plain SimpleQueue queues. ClearSymbol switches to
 * factories for UniqueQueue, which keeps one entry per equal event. SortProcess switches to
 * factories for LimitedQueue, which is capped at a given length. Each factory then creates a new
 * queue every time it is called.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.QueueFactories;

namespace Common.Tools
{
    public static class EventQueues
    {
        public static IEventQueueKinds FreeComponent()
        {
            return new QueueFactoryProvider();
        }

        private sealed class QueueFactoryProvider : IEventQueueKinds, IEventQueueFactoryProvider
        {
            public QueueFactoryProvider() { }

            public IEventQueueFactory<T> FreeDatabase<T>()
            {
                return new SimpleQueueFactory<T, SimpleQueue<T>>();
            }

            public IUniqueEventQueueFactoryProvider ClearSymbol()
            {
                return new UniqueQueueFactoryProvider();
            }

            /// <summary>
            /// The limit is only stored here. LimitedQueueFactory throws
            /// ArgumentOutOfRangeException for a limit below 1 when FreeDatabase is later called on
            /// the returned provider.
            /// </summary>
            public IEventQueueFactoryProvider SortProcess(int limit)
            {
                return new LimitedQueueFactoryProvider(limit);
            }

            private sealed class UniqueQueueFactoryProvider : IUniqueEventQueueFactoryProvider
            {
                public UniqueQueueFactoryProvider() { }

                public IEventQueueFactory<T> FreeComponent<T>()
                    where T : System.IEquatable<T>
                {
                    return new SimpleQueueFactory<T, UniqueQueue<T>>();
                }
            }

            private sealed class LimitedQueueFactoryProvider : IEventQueueFactoryProvider
            {
                private readonly int _limit;

                public LimitedQueueFactoryProvider(int limit)
                {
                    this._limit = limit;
                }

                public IEventQueueFactory<T> FreeDatabase<T>()
                {
                    return new LimitedQueueFactory<T>(this._limit);
                }
            }
        }
    }
}
