using System;
using System.Collections.Generic;
using System.Threading;

namespace Common.Tools
{
    public static class PendingWorkPoster
    {
        // A dictionary to hold a set of SynchronizationContext objects and their corresponding actions.
        private static Dictionary<SynchronizationContext, Action> pendingWork;
        // A shared timer that passes the pending work to the appropriate SynchronizationContext to execute.
        private static Timer timer;

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static object syncRoot = new object();

        public static void Post(SynchronizationContext syncContext, Action callback)
        {
            // The check and the creation run under syncRoot, so two first calls cannot race.
            lock (syncRoot)
            {
                if(timer == null)
                {
                    // First time: Create the dictionary and timer
                    Dictionary<SynchronizationContext, Action> dict = new Dictionary<SynchronizationContext, Action>();
                    dict[syncContext] = callback;
                    PendingWorkPoster.pendingWork = dict;
                    // The timer fires at once and then every 3000 ms, but OnTimer disposes it on the
                    // first run, so each batch is posted once.
                    timer = new Timer(OnTimer,
                        PendingWorkPoster.pendingWork, 0, 3000);
                }
                else
                {
                    // Dictionary and timer already exist.  Add the new info to the dictionary, except don't update the timer.  Changing
                    // the timer interval for each new call would cause a burst of concurrent timer operations.
                    PendingWorkPoster.pendingWork[syncContext] = callback;
                }
            }
        }

        /// <summary>
        /// Timer callback that checks the dictionary for SynchronizationContext objects with pending work.  When work
        /// is encountered for a given SynchronizationContext, it is passed to that SynchronizationContext to execute.
        /// </summary>
        private static void OnTimer(object state)
        {
            try
            {
                // This runs before the lock and before the timer is cleared, so if it throws
                // TerminalEndpointNotFoundException the timer is kept and the work waits for the next tick.
                StubHelperClientScope.FreeDatabase();

                lock (syncRoot)
                {
                    if (timer == null)
                    {
                        // If the timer has already been destroyed, don't run the work again.
                        return;
                    }

                    timer.Dispose();
                    timer = null;
                }

                // Checks the dictionary for SynchronizationContext objects with pending work.
                // If found, pass it to that SynchronizationContext along with the delegate.
                Dictionary<SynchronizationContext, Action> dict = state as Dictionary<SynchronizationContext, Action>;
                if (dict != null)
                {

                    // The dictionary passed as the timer's state is enumerated; once the timer is
                    // cleared under syncRoot, Post no longer changes it.
                    foreach (KeyValuePair<SynchronizationContext, Action> pair in dict)
                    {
                        // The pair is copied into a local so each posted delegate captures its own
                        // pair.
                        var pair2 = pair;
                        pair.Key.Post(delegate { pair2.Value(); }, null);
                    }
                }
            }
            catch (TerminalEndpointNotFoundException ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
