/*
 * Keeps a caller's property-change handler attached to the items currently held in an observable
 * collection, and forwards the collection's own change events to a caller's handler. The
 * constructor subscribes both its own listener and the caller's handler to the collection and
 * hooks every existing item. After each change, the listener hooks added items, unhooks removed
 * ones and rebuilds a snapshot. Dispose undoes these subscriptions, so it should be called once
 * the owner no longer wants the notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace GarsaVik.Client.ViewModel
{
    public class ObservableChangeHelper<T> :
        IDisposable
        where T : INotifyPropertyChanged
    {
        private readonly ObservableCollection<T> _collection;
        private readonly NotifyCollectionChangedEventHandler _collectionChanged;
        private readonly PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Snapshot of the collection after the last change. After a Reset the collection no longer
        /// holds the earlier items, so this is the only record of which items to unhook.
        /// </summary>
        private T[] _items;

        public ObservableChangeHelper(ObservableCollection<T> collection,
            NotifyCollectionChangedEventHandler collectionChanged,
            PropertyChangedEventHandler propertyChanged)
        {
            _collection = collection;
            _collectionChanged = collectionChanged;
            _propertyChanged = propertyChanged;

            // The helper's listener is added before the caller's handler. Handlers run in
            // subscription order, so items are re-hooked before the caller's handler sees the
            // change.
            _collection.CollectionChanged += OnCollectionChanged;
            _collection.CollectionChanged += _collectionChanged;

            foreach (T item in collection)
            {
                item.PropertyChanged += _propertyChanged;
            }
            _items = collection.ToArray();
        }

        private void OnCollectionChanged(Object sender,
            NotifyCollectionChangedEventArgs e)
        {
            // A Replace event carries both lists, so both checks run. A Reset event carries
            // neither, so the items hooked before it are unhooked and the items now held hooked.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (T item in _items)
                {
                    item.PropertyChanged -= _propertyChanged;
                }

                foreach (T item in _collection)
                {
                    item.PropertyChanged += _propertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems.Cast<T>())
                {
                    item.PropertyChanged += _propertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems.Cast<T>())
                {
                    item.PropertyChanged -= _propertyChanged;
                }
            }

            // Refreshed after every action so that the next Reset unhooks the right items.
            _items = _collection.ToArray();
        }

        /// <summary>
        /// Unhooks the items still in the collection; items that left were unhooked as they left.
        /// </summary>
        public void Dispose()
        {
            foreach (T item in _collection)
            {
                item.PropertyChanged -= _propertyChanged;
            }

            _collection.CollectionChanged -= OnCollectionChanged;
            _collection.CollectionChanged -= _collectionChanged;
        }
    }
}
