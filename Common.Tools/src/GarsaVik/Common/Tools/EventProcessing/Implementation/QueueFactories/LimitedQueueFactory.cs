/*
 * Creates LimitedQueue instances that all share the cap fixed at construction. The cap is checked
 * once here, so queues from this factory never get a limit below 1; for example, a limit of 0
 * throws before any queue exists.
 */
using System;
using Common.Tools;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.QueueFactories
{
    [Serializable]
    public class LimitedQueueFactory<T> : IEventQueueFactory<T>
    {
        private readonly int _limit;

        public LimitedQueueFactory(int limit)
        {
            if (limit < 1)
                throw new ArgumentOutOfRangeException("Значение не может быть меньше 1");
            
            _limit = limit;
        }

        public IEventQueue<T> FreeComponent()
        {
            return new LimitedQueue<T>(_limit);
        }
    }
}
