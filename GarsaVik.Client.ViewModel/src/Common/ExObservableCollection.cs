/*
 * An ObservableCollection that adds a whole range with one Reset notification instead of one
 * notification per item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace GarsaVik.Client.ViewModel.Common
{

    public class ExObservableCollection<T> : ObservableCollection<T>
    {

        private bool _suppressnotification = false;
        public ExObservableCollection()
            : base()
        { }

        /// <summary>
        /// Collection-changed events are dropped while AddRange is filling the items.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressnotification)
                base.OnCollectionChanged(e);
        }

        public void AddRange(IEnumerable<T> range)
        {
            if (range == null)
                throw new ArgumentNullException("range");

            // A list input is used as is; other sequences are enumerated once. A null range
            // throws, and an empty one returns with no notification.
            IList<T> list = (range as IList<T>) ?? range.ToList();

            if (list.Count == 0)
                return;


            _suppressnotification = true;

            foreach (T item in list)
            {
                // Items is the inner list, so adding to it raises nothing. Count and Item[] are
                // raised explicitly, then a single Reset once suppression is off.
                Items.Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));

            _suppressnotification = false;

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        /// <summary>
        /// Items.Clear raises no notification of its own. If the range is empty, a Reset is still
        /// raised so bound views refresh.
        /// </summary>
        public void Reset(IEnumerable<T> range)
          {
              Items.Clear();
              AddRange(range);
              // A non-empty range was already announced by AddRange, so this branch covers only
              // the empty result.
              if (Items.Count == 0)
              {
                  OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                  OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                  OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
              }
          }

        /// <summary>
        /// Whether every item satisfies the condition.
        /// </summary>
        public bool TrueForEach(Predicate<T> match)
        {
            // Returns true for an empty collection and stops at the first item that fails the
            // predicate.
            return Items.All(item => match(item));
        }


      }


	}
