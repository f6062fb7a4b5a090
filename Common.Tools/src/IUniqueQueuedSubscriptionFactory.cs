/*
 * Returns an ISubscription for any type T that implements IEquatable<T>, the same constraint
 * IUniqueEventQueueFactoryProvider uses.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel.Composition;

namespace Common.Tools
{
    public interface IUniqueQueuedSubscriptionFactory
    {
        ISubscription<T> FreeComponent<T>() where T : IEquatable<T>;
    }
}
