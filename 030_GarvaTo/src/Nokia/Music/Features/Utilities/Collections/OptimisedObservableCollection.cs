using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Nokia.Music.Features.Utilities.Collections
{
    /// <summary>
    /// An observable collection whose bulk changes raise one notification instead of one per
    /// item. With a dispatcher set, notifications are raised on the UI thread.
    /// </summary>
    public class OptimisedObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suppressNotification;

        private IDispatcher _dispatcher;

        public OptimisedObservableCollection()
        {
        }

        public OptimisedObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Sets the dispatcher that notifications are raised through.
        /// </summary>
        public void SetDispatcher(IDispatcher dispatcher)
        {
            this._dispatcher = dispatcher;
        }

        /// <summary>
        /// Makes the collection equal to <paramref name="list"/>, changing only the positions that
        /// differ (one notification per changed position).
        /// </summary>
        public void SwitchTo(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            T[] items = list.ToArray();
            while (this.Count > items.Length)
            {
                this.RemoveAt(this.Count - 1);
            }

            for (int i = 0; i < items.Length; i++)
            {
                if (i >= this.Count)
                {
                    this.Add(items[i]);
                }
                else if (!Equals(this[i], items[i]))
                {
                    this[i] = items[i];
                }
            }
        }

        /// <summary>
        /// Replaces the contents with at most <paramref name="maxEntries"/> items of
        /// <paramref name="list"/> (none when null), raising a single reset.
        /// </summary>
        public void ReplaceWith(IEnumerable<T> list, int maxEntries = int.MaxValue)
        {
            this.Bulk(() =>
            {
                this.Items.Clear();
                foreach (T item in (list ?? Enumerable.Empty<T>()).Take(maxEntries))
                {
                    this.Items.Add(item);
                }
            });
            this.RaiseReset();
        }

        /// <summary>
        /// Appends at most <paramref name="maxEntries"/> items, raising a single add.
        /// </summary>
        public void AddRange(IEnumerable<T> list, int maxEntries = int.MaxValue)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            List<T> added = list.Take(maxEntries).ToList();
            int start = this.Count;
            this.Bulk(() => added.ForEach(this.Items.Add));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, start));
        }

        /// <summary>
        /// Inserts at most <paramref name="maxEntries"/> items each at a random position, raising a
        /// single reset.
        /// </summary>
        public void AddRangeRandomly(IEnumerable<T> list, int maxEntries = int.MaxValue)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            var random = new Random();
            this.Bulk(() =>
            {
                foreach (T item in list.Take(maxEntries).ToList())
                {
                    this.Items.Insert(random.Next(this.Items.Count + 1), item);
                }
            });
            this.RaiseReset();
        }

        /// <summary>
        /// Puts <paramref name="item"/> in place of the first item matching
        /// <paramref name="selector"/>; does nothing when none matches.
        /// </summary>
        public void Replace(T item, Func<T, bool> selector)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (selector(this[i]))
                {
                    this[i] = item;
                    return;
                }
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this._suppressNotification)
            {
                return;
            }

            if (this._dispatcher != null)
            {
                this._dispatcher.ToUi(() => base.OnCollectionChanged(e));
            }
            else
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this._suppressNotification)
            {
                return;
            }

            if (this._dispatcher != null)
            {
                this._dispatcher.ToUi(() => base.OnPropertyChanged(e));
            }
            else
            {
                base.OnPropertyChanged(e);
            }
        }

        private void Bulk(Action change)
        {
            this.CheckReentrancy();
            this._suppressNotification = true;
            try
            {
                change();
            }
            finally
            {
                this._suppressNotification = false;
            }
        }

        private void RaiseReset()
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
