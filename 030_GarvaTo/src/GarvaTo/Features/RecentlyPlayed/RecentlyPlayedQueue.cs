/*
 * Keeps a fixed-length, observable list of previously active items, with the current item held
 * apart in ActiveSong. Empty slots hold default(T). Each rebuild drops items that the comparer
 * matches to the new active item, pads with defaults and cuts to the original length, then passes
 * the result to the inner collection's SwitchTo. Change events come straight from that inner
 * collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GarvaTo.Features.Utilities.Collections;

namespace GarvaTo.Features.RecentlyPlayed
{
    public class RecentlyPlayedQueue<T> : IRecentlyPlayedQueue<T>
    {
        private readonly OptimisedObservableCollection<T> _collection;

        private readonly Func<T, T, bool> _comparer;

        public T ActiveSong { get; private set; }

        public RecentlyPlayedQueue(int size, Func<T, T, bool> comparer)
        {
            // The list starts as size default(T) entries, and its length never changes after that.
            // The comparer is also called with default(T) values, so it must accept them.
            this._collection = new OptimisedObservableCollection<T>(Enumerable.Repeat(default(T), size));
            this._comparer = comparer;
        }

        public void Add(T newActiveSong)
        {
            var count = _collection.Count;

            var songsAfterCurrent =
                _collection.Where(item => !_comparer(item, newActiveSong)).Concat(Enumerable.Repeat(default(T), count));

            // Example with size 3: the list is [A,B,C] and ActiveSong is X. Add(B) filters the
            // list to [A,C], pads it, prepends X and takes 3, giving [X,A,C] with B now active. If
            // ActiveSong already matches, it is not prepended.
            var songsIncludingActive = _comparer(ActiveSong, newActiveSong)
                ? songsAfterCurrent
                : new[] { ActiveSong }.Concat(songsAfterCurrent);

            this._collection.SwitchTo(songsIncludingActive.Take(count));

            ActiveSong = newActiveSong;
        }
        
        public IEnumerator<T> GetEnumerator()
        {
            return this._collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T this[int index]
        {
            get { return _collection[index]; }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { this._collection.CollectionChanged += value; }
            remove { this._collection.CollectionChanged -= value; }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { ((INotifyPropertyChanged)this._collection).PropertyChanged += value; }
            remove { ((INotifyPropertyChanged)this._collection).PropertyChanged -= value; }
        }

        public void SwitchTo(IEnumerable<T> list, T newActiveSong)
        {
            ActiveSong = newActiveSong;

            if (list == null)
            {
                list = new List<T>();
            }

            var count = _collection.Count;

            // Example with size 3: the list [A,B] with A as the new active item becomes [B,
            // default, default].
            var paddedList =
                list.Where(item => !_comparer(item, newActiveSong)).Concat(Enumerable.Repeat(default(T), count))
                    .Take(count);

            this._collection.SwitchTo(paddedList);
        }
    }
}
