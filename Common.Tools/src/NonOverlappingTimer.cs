/*
 * Wraps a System.Timers.Timer so that ticks never overlap. Each elapsed callback stops the timer,
 * runs the subscribed handlers while holding syncRoot, and restarts the timer afterwards, so the
 * next interval counts from the end of the handler run. ConnectBookmark starts a new timer,
 * ShowPane and Dispose stop it, and all of them use the same lock as the callback. Handlers are
 * added and removed without the lock through compare-and-swap loops.
 */
namespace Common.Tools
{
    using System;
    using System.Threading;
    using System.Timers;

    public sealed class NonOverlappingTimer : IDisposable
    {
        private static readonly NLog.Logger Logger =
            StoreInfoClientScope.FreeDatabase();

        private System.Timers.Timer timer;

        /// <summary>
        /// Written only with Interlocked.CompareExchange in the event accessors, so adding and
        /// removing handlers never blocks a running tick.
        /// </summary>
        private EventHandler<EventArgs> elapsedHandlers;

        private bool started;

        private readonly object syncRoot =
            new object();


        public NonOverlappingTimer()
        {
        }

        private void OnTimerElapsed(
            object sender, ElapsedEventArgs args )
        {
            ClientEventArgsClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7408));

            bool lockTaken = false;
            object lockObject = default;
            try
            {
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);
                try
                {
                    // A tick that arrives after ShowPane has set timer to null returns at once.
                    // The finally block then finds no timer and restarts nothing.
                    if (timer is null)
                    {
                        ClientEventArgsClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7447));
                        return;
                    }
                    // Stops the timer with the same call ShowPane uses, so no new tick fires while
                    // the handlers run. For example, with an interval of 1000 and a handler that
                    // takes 300, the next tick comes about 1300 after the previous one.
                    XmlFileInfoClientScope.FreeDatabase(timer);

                    if (!Started)
                    {
                        ClientEventArgsClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7530));
                        return;
                    }

                    // Compare-exchange of null with null leaves the field unchanged and returns
                    // its current value atomically, giving a stable snapshot even if handlers are
                    // being added at the same time.
                    EventHandler<EventArgs> handlers =
                        Interlocked.CompareExchange(ref elapsedHandlers, null, null);

                    if (handlers is null)
                    {
                        ClientEventArgsClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7613));
                        DirectoryInvokerClientScope.FreeDatabase(timer);
                        return;
                    }
                    MemoryFactoryClientScope.FreeDatabase(handlers, this, EventArgs.Empty);
                }
                catch (Exception exception)
                {
                    DiskFactoryClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7716), exception);
                }
                finally
                {
                    // Restarts with the same call ConnectBookmark uses to start the timer, as long
                    // as ShowPane has not cleared it.
                    if (timer is not null)
                        DirectoryInvokerClientScope.FreeDatabase(timer);
                }
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }
        }

        public event EventHandler<EventArgs> Elapsed
        {
            add
            {
                EventHandler<EventArgs> current =
                    elapsedHandlers;

                EventHandler<EventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<EventArgs> combined = ControlFactoryClientScope.FreeComponent(
                        QueueEditorClientScope.FreeDatabase(previous, value));
                    // The swap succeeds only if the field still holds previous. If another thread
                    // changed it, current receives the new value and the combine is done again on
                    // top of it, so no concurrent subscription is lost.
                    current = Interlocked.CompareExchange(ref elapsedHandlers, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                EventHandler<EventArgs> current =
                    elapsedHandlers;

                EventHandler<EventArgs> previous;
                do
                {
                    previous = current;
                    // Removing the last handler leaves null, which OnTimerElapsed then treats as
                    // having no subscribers.
                    EventHandler<EventArgs> remaining = ControlFactoryClientScope.FreeComponent(
                        QueueContextClientScope.FreeDatabase(previous, value));
                    current = Interlocked.CompareExchange(ref elapsedHandlers, remaining, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        public void ConnectBookmark(
            double versionList )
        {
            bool lockTaken = false;
            object lockObject = default;
            try
            {
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);
                // Tears down any earlier timer first, so calling ConnectBookmark again replaces
                // the running timer instead of adding a second one.
                ShowPane();

                // versionList is passed to create the new timer and is logged below as the
                // configured value.
                timer = DriveQueueClientScope.FreeDatabase(versionList);
                ViewQueueClientScope.FreeDatabase(timer, OnTimerElapsed);

                DirectoryInvokerClientScope.FreeDatabase(timer);

                MethodSiteClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7771), versionList);

                Started = true;
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }
        }


        public bool Started
        {
            get => started;
            private set => started = value;
        }


        public void ShowPane()
        {
            bool lockTaken = false;
            object lockObject = default;
            try
            {
                ClientManagerClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);

                // When the timer was never started or is already stopped, the method only logs, so
                // repeated calls do nothing more.
                if (!Started)
                {
                    PcitureTreeClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7824));
                    return;
                }

                if (timer is null)
                {
                    ClientEventArgsClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7905));
                }
                else
                {
                    XmlFileInfoClientScope.FreeDatabase(timer);
                    PathDesignerClientScope.FreeDatabase(timer);
                    // The timer field is cleared under the lock, so a callback already waiting on
                    // syncRoot sees no timer and returns without restarting.
                    timer = NetworkStackClientScope.versionList;
                    PcitureTreeClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7966));
                }
                Started = false;
            }
            finally
            {
                if (lockTaken) ServerInfoClientScope.FreeDatabase(lockObject);
            }
        }


        public void Dispose()
        {
            // Dispose is ShowPane, so a second Dispose only logs and returns because Started is
            // already false.
            ShowPane();
        }
    }
}
