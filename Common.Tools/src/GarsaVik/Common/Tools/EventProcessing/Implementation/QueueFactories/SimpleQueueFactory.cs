/*
 * Creates a new queue of type TQ through its parameterless constructor on each FreeComponent call,
 * so one factory class serves every queue kind that has such a constructor.
 */
using System;
using Common.Tools;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.QueueFactories
{
    [Serializable]
    public class SimpleQueueFactory<T, TQ> : IEventQueueFactory<T>
        where TQ : class, IEventQueue<T>, new()
    {
        public SimpleQueueFactory() { }

        public IEventQueue<T> FreeComponent()
        {
            return new TQ();
        }
    }
}
