/*
 * An ObservableCollection that can batch changes and can raise its notifications through an
 * optional dispatcher. Batch methods set _suppressNotification so that the per-item events from
 * base calls are dropped. They then clear it and raise one summary notification. When a dispatcher
 * is set, each notification goes to its ToUi and is raised by the Now helpers. SwitchTo, RemoveAll
 * and InsertRange do not suppress, so every item change there raises its own events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace GarvaTo.Features.Utilities.Collections
{
    public class OptimisedObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suppressNotification;

        private IDispatcher _dispatcher;

        public void SetDispatcher(IDispatcher dispatcher)
        {
            this._dispatcher = dispatcher;
        }

        public OptimisedObservableCollection()
        {
        }

        public OptimisedObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        public OptimisedObservableCollection(IEnumerable<T> collection, IDispatcher dispatcher) : base(collection)
        {
            SetDispatcher(dispatcher);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!this._suppressNotification)
            {
                if (_dispatcher != null)
                {
                    // The captured args are raised inside the dispatcher callback, through a
                    // helper that calls the base method directly.
                    this._dispatcher.ToUi(() => OnCollectionChangedNow(e));
                }
                else
                {
                    base.OnCollectionChanged(e);
                }
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!this._suppressNotification)
            {
                if (_dispatcher != null)
                {
                    this._dispatcher.ToUi(() => OnPropertyChangedNow(e));
                }
                else
                {
                    base.OnPropertyChanged(e);
                }
            }
        }

        private void OnCollectionChangedNow(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
        }

        private void OnPropertyChangedNow(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Edits in place rather than resetting: trailing items are removed, changed positions are
        /// replaced and extra items are appended, while unchanged positions raise nothing. For
        /// example, [A,B,C,D] switched to [A,X] removes D and C, then replaces B with X.
        /// </summary>
        public void SwitchTo(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // The input is materialised once, so a lazy sequence is enumerated only a single time.
            var array = list.ToArray();

            while (base.Count > array.Length)
            {
                base.RemoveAt(base.Count - 1);
            }

            for (var i = 0; i < array.Length; i++)
            {
                if (i >= base.Count)
                {
                    base.Add(array[i]);
                    continue;
                }

                if (!Equals(base[i], array[i]))
                {
                    base[i] = array[i];
                }
            }
        }

        public void ReplaceWith(IEnumerable<T> list, int maxEntries = int.MaxValue)
        {
            // Null input just clears the collection. Afterwards only a Count property change and a
            // Reset are raised, however many items changed.
            _suppressNotification = true;

            for (var i = base.Count - 1; i >= 0; i--)
            {
                base.RemoveAt(i);
            }

            foreach (var item in (list ?? new List<T>()).Take(maxEntries))
            {
                base.Add(item);
            }

            _suppressNotification = false;
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void AddRange(IEnumerable<T> list, int maxEntries = int.MaxValue)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            _suppressNotification = true;

            var count = 0;

            var initialEntryCount = base.Count;

            foreach (var item in list.ToArray())
            {
                // The check runs before each add, so at most maxEntries items go in. For example,
                // maxEntries 2 with five items adds two.
                if (count++ >= maxEntries)
                {
                    break;
                }

                base.Add(item);
            }

            _suppressNotification = false;
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            // The Add event reports the newly added input items, starting at the index where the
            // collection used to end.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, list.Take(base.Count - initialEntryCount).ToList(), initialEntryCount));
        }

        public void AddRangeRandomly(IEnumerable<T> list, int maxEntries = int.MaxValue)
        {
            var random = new System.Random();

            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            _suppressNotification = true;

            var count = 0;

            foreach (var item in list.ToArray())
            {
                if (count++ >= maxEntries)
                {
                    break;
                }

                // Random.Next(Count) returns 0 to Count-1, or 0 when the collection is empty. Each
                // item therefore lands before an existing one and never after the last, and a
                // single Reset follows.
                base.Insert(random.Next(base.Count), item);
            }

            _suppressNotification = false;
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Replace(T item, Func<T, bool> selector)
        {
            _suppressNotification = true;

            // Takes the first item the selector accepts, and IndexOf then locates the first equal
            // item. A Replace event is raised only when a match was found.
            var oldItem = this.FirstOrDefault(selector);

            var position = -1;

            if (oldItem != null)
            {
                position = base.IndexOf(oldItem);
                base[position] = item;
            }

            _suppressNotification = false;

            if (position >= 0)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem,
                        position));
            }
        }

        public void RemoveAll(IEnumerable<T> items)
        {
            // Null is treated as empty. Each item is removed by equality, and items that are not
            // present are skipped.
            foreach (var item in items ?? new List<T>())
            {
                base.Remove(item);
            }
        }

        public void InsertRange(IEnumerable<T> items, int startIndex)
        {
            var itemCount = 0;
            // Items are inserted in order starting at startIndex. For example, [A,B] inserted at
            // index 1 into [X,Y] gives [X,A,B,Y].
            foreach (var item in items ?? new List<T>())
            {
                base.Insert(startIndex + itemCount, item);
                itemCount++;
            }
        }
    }
}
