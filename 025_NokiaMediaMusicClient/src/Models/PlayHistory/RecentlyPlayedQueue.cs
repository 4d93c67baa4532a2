using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Nokia.Music.Features.RecentlyPlayed;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// Fixed-length history of what played before the active item, padded with default(T) so its length never
    /// changes (the home page shows a fixed number of slots).
    /// </summary>
    public class RecentlyPlayedQueue<T> : IRecentlyPlayedQueue<T>
    {
        private readonly OptimisedObservableCollection<T> _collection;
        private readonly Func<T, T, bool> _comparer;

        public RecentlyPlayedQueue(int size, Func<T, T, bool> comparer)
        {
            _collection = new OptimisedObservableCollection<T>(Enumerable.Repeat(default(T), size));
            _comparer = comparer;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _collection.CollectionChanged += value; }
            remove { _collection.CollectionChanged -= value; }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { ((INotifyPropertyChanged)_collection).PropertyChanged += value; }
            remove { ((INotifyPropertyChanged)_collection).PropertyChanged -= value; }
        }

        public T ActiveSong { get; private set; }

        public T this[int index]
        {
            get { return _collection[index]; }
        }

        /// <summary>
        /// The item that was active moves to the front of the history (unless it is the one started again); the new
        /// item leaves the history; the oldest entries drop off the end.
        /// </summary>
        public void Add(T newActiveSong)
        {
            var count = _collection.Count;
            var rest = _collection.Where(item => !_comparer(item, newActiveSong)).Concat(Enumerable.Repeat(default(T), count));
            var withActive = _comparer(ActiveSong, newActiveSong) ? rest : new[] { ActiveSong }.Concat(rest);
            _collection.SwitchTo(withActive.Take(count).ToList());
            ActiveSong = newActiveSong;
        }

        /// <summary>
        /// Replaces the history with the given one (without the new active item), padded or trimmed to the length.
        /// </summary>
        public void SwitchTo(IEnumerable<T> list, T newActiveSong)
        {
            ActiveSong = newActiveSong;
            var count = _collection.Count;
            _collection.SwitchTo((list ?? Enumerable.Empty<T>()).Where(item => !_comparer(item, newActiveSong))
                .Concat(Enumerable.Repeat(default(T), count)).Take(count).ToList());
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
