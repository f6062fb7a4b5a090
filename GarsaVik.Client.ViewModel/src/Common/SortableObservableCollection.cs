/*
 * Keeps an ObservableCollection ordered by the comparer given at construction and raises a single
 * Reset instead of one Move notification per item. Sort sets a flag that makes OnCollectionChanged
 * drop events, reorders the items in place, then clears the flag and raises Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace GarsaVik.Client.ViewModel.Common
{

    public class SortableObservableCollection<T> : ObservableCollection<T> where T : class
    {
        private readonly IComparer<T> _comparer;
        public SortableObservableCollection(IComparer<T> comparer)
        {
            _comparer = comparer;
        }

        private bool _suspendNotifications;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suspendNotifications)
                base.OnCollectionChanged(e);
        }

        public void Sort()
        {
            _suspendNotifications = true;
            T[] sortableList = this.Items.ToArray();
            // Array.Sort is not stable, so items the comparer calls equal may change their
            // relative order.
            Array.Sort(sortableList, _comparer);

            for (int i = 0; i < sortableList.Length; i++)
            {
                T item = sortableList[i];
                // Positions before i already hold the sorted prefix, so each Move only places the
                // next item.
                Move(IndexOf(item), i);
            }
            _suspendNotifications = false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
