/*
 * Runs each queued action at once on the calling thread and reports it as queued; an exception
 * from the action reaches the caller of Queue.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace GarsaVik.Model.Client.Development.Threading
{
    public class SyncActionPool : IActionPool
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SyncActionPool()
        {
        }

        public bool Queue(Action action)
        {
            action.Invoke();
            return true;
        }
    }
}
