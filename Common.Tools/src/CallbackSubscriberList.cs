/*
 * Keeps a list of client callback channels of type T so that a service can send notifications to
 * every connected client. Subscribe adds the calling client's channel, Unsubscribe removes it, and
 * Notify first drops channels that are no longer open and then runs an action on each remaining
 * one. ShowPane empties the list. Every method works on the list only while holding syncRoot, so
 * the four methods never change or read it at the same time.
 */
namespace Common.Tools
{
    using System;
    using System.Collections.Generic;

    public sealed class CallbackSubscriberList<T>
        where T : class
    {
        private static readonly NLog.Logger Logger =
            StoreInfoClientScope.FreeDatabase();

        private readonly object syncRoot =
            new object();

        /// <summary>
        /// Only touched while syncRoot is held. Duplicates are allowed, so a client that subscribes
        /// twice is held twice and is called twice by Notify.
        /// </summary>
        private readonly List<T> subscribers =
            new List<T>();


        public void Subscribe()
        {
            bool lockTaken = false;
            object lockObject = default;
            try
            {
                // lockTaken records whether the entry call actually took syncRoot, so the finally
                // block releases the lock only when it was taken.
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);

                T callback = GroupQueueClientScope.FreeDatabase().GetCallbackChannel<T>();
                // A null channel is not added but is still logged, so a debug line does not prove
                // that an entry was stored.
                if (null != callback)
                {
                    subscribers.Add(callback);
                }

                Logger.Debug(StoreConverterClientScope.FreeDatabase(7063), callback);
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }
        }


        public void Unsubscribe()
        {
            bool removed;
            bool lockTaken = false;
            object lockObject = default;
            try
            {
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);

                T callback = GroupQueueClientScope.FreeDatabase().GetCallbackChannel<T>();
                // List.Remove drops only the first matching entry and returns false when none
                // matches; that result is what gets logged.
                removed = subscribers.Remove(callback);

                BitmapResolverClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7122), removed);
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }
        }

        public void Notify(Action<T> action)
        {
            int removedCount;
            bool lockTaken = false;
            object lockObject = default;
            try
            {
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);

                // Dead channels are pruned before any callback runs, so the action is never handed
                // a channel whose state was already other than Opened at this point.
                removedCount = subscribers.RemoveAll(
                    IsChannelDead);
                DriveFactoryClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7213), removedCount);

                // The action runs for each subscriber while syncRoot is still held, so Subscribe
                // and Unsubscribe calls from other threads wait until every notification has
                // finished.
                foreach (T subscriber in subscribers)
                {
                    try
                    {
                        action(subscriber);
                    }
                    catch (Exception ex)
                    {
                        // Each subscriber's failure is caught and logged on its own, so one broken
                        // client does not stop the others from being notified.
                        LogTool.ShowPane(ex, Logger, StoreConverterClientScope.FreeDatabase(7336));
                    }
                }
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }
        }


        public void ShowPane()
        {
            bool lockTaken = false;
            object lockObject = default;
            try
            {
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);

                subscribers.Clear();
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }

            // Logged after the finally block, so the lock is already released when the message is
            // written.
            PcitureTreeClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7393));
        }

        private static bool IsChannelDead(T subscriber)
        {
            // Any communication state other than Opened, for example Faulted, Closing or Closed,
            // marks the channel as dead.
            return RegistryLoaderClientScope.FreeDatabase(DomainEventArgsClientScope.FreeComponent(subscriber)) is not System.ServiceModel.CommunicationState.Opened;
        }
    }
}
