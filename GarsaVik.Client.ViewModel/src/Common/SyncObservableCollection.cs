/*
 * Keeps an ObservableCollection whose mutations are guarded by one private lock and whose change
 * events reach each subscriber on the right dispatcher thread. AddItems and RemoveItems suspend
 * notifications, apply every change, then resume and raise one Reset while still holding the lock.
 * CollectionChanged is redeclared, so OnCollectionChanged walks the handler list itself instead of
 * calling the base. Suspend and Resume are public, so callers can batch changes by hand, but they
 * must end with NotifyChanges or ResumeCollectionChangeNotification, or every later event stays
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Threading;

namespace GarsaVik.Client.ViewModel.Common
{
    public class SyncObservableCollection<T> : ObservableCollection<T>
    {
        private readonly object _lockObj = new object();
        private bool _suppressnotification;

        public SyncObservableCollection()
        {
            _suppressnotification = false;
        }

        /// <summary>
        /// Subscribers attach to this field-like event rather than the base one, which is why the
        /// override below raises it directly.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        public void AddItems(IList<T> items)
        {
            lock (_lockObj)
            {
                SuspendCollectionChangeNotification();
                foreach (var item in items)
                {
                    // Appends at the end through the protected hook; with notifications suspended,
                    // no per-item Add event is raised.
                    InsertItem(Count, item);
                }
                NotifyChanges();
            }
        }

        public new void Add(T item)
        {
            lock (_lockObj)
            {
                base.Add(item);
            }
        }

        public new void Remove(T item)
        {
            lock (_lockObj)
            {
                base.Remove(item);
            }
        }

        public new void Clear()
        {
            lock (_lockObj)
            {
                base.Clear();
            }
        }

        protected override void ClearItems()
        {
            lock (_lockObj)
            {
                base.ClearItems();
            }
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (_lockObj)
            {
                base.MoveItem(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so a caller can enumerate it while other threads
        /// mutate through the locked members.
        /// </summary>
        public IList<T> ToListSync
        {
            get
            {
                lock (_lockObj)
                {
                    return this.ToList();
                }
            }
        }

        /// <summary>
        /// Clears the suspension flag first, whatever it was, so calling this always ends a batch
        /// and the Reset is delivered.
        /// </summary>
        public void NotifyChanges()
        {
            ResumeCollectionChangeNotification();
            var arg = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(arg);
        }

        public void RemoveItems(IList<T> items)
        {
            lock (_lockObj)
            {
                SuspendCollectionChangeNotification();
                foreach (var item in items)
                {
                    // Calls this class's locked Remove; Monitor locks are re-entrant on the same
                    // thread, and items not present are skipped by the base Remove.
                    Remove(item);
                }
                NotifyChanges();
            }
        }

        public void ResumeCollectionChangeNotification()
        {
            _suppressnotification = false;
        }

        public void SuspendCollectionChangeNotification()
        {
            _suppressnotification = true;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // BlockReentrancy marks the collection as busy while handlers run, and the using block
            // releases it even if a handler throws.
            using (BlockReentrancy())
            {
                if (!_suppressnotification)
                {
                    NotifyCollectionChangedEventHandler eventHandler = CollectionChanged;
                    if (eventHandler == null)
                        return;
                    Delegate[] delegates = eventHandler.GetInvocationList();
                    foreach (var @delegate in delegates)
                    {
                        var handler = (NotifyCollectionChangedEventHandler) @delegate;
                        // Handlers owned by a DispatcherObject on another thread are queued
                        // asynchronously at DataBind priority as a Reset, since indexes may be
                        // stale by then; all others run inline on the calling thread.
                        var dispatcherObject = handler.Target as DispatcherObject;
                        if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                            dispatcherObject.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, handler, this,
                                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        else
                            handler(this, e);
                    }
                }
            }
        }
    }
}
