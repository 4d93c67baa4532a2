/*
 * Keeps a playlist buffer as an in-memory list that is written to a single file after each change,
 * so a new instance can read the buffer back. Items are saved as PlaylistBufferItem records inside
 * an InnerSerialisedPlaylistBuffer together with InitialCount, and rebuilt with ToPlaylistItem on
 * load. Reads go straight to the list; mutating calls update it and then rewrite the whole file.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.Collections
{
    public class SerialisedPlaylistBuffer : IPlaylistBuffer
    {
        private const string Filename = "playlist.buffer";

        private readonly ISerialiser _serialiser;

        private IList<IPlaylistItem> _innerList;

        /// <summary>
        /// Starts empty with InitialCount 0 so that, if no saved buffer is found, the instance
        /// stays an empty buffer.
        /// </summary>
        public SerialisedPlaylistBuffer(ISerialiser serialiser)
        {
            _serialiser = serialiser;
            _innerList = new List<IPlaylistItem>();
            InitialCount = 0;
            Deserialise();
        }

        /// <summary>
        /// Writes the file at once, replacing any buffer saved earlier, and records the starting
        /// item count as InitialCount.
        /// </summary>
        public SerialisedPlaylistBuffer(ISerialiser serialiser, IEnumerable<IPlaylistItem> items)
        {
            _serialiser = serialiser;
            _innerList = new List<IPlaylistItem>(items);
            InitialCount = _innerList.Count;
            Serialise();
        }

        public int InitialCount { get; private set; }

        public int Count
        {
            get
            {
                return _innerList.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _innerList.IsReadOnly;
            }
        }

        public IPlaylistItem this[int index]
        {
            get
            {
                return _innerList[index];
            }

            // Unlike Add or Insert, assigning through the indexer does not call Serialise, so the
            // file picks up this change only at the next call that writes it.
            set
            {
                _innerList[index] = value;
            }
        }

        /// <summary>
        /// Serialise sits in finally so the file is rewritten even when the list operation throws.
        /// </summary>
        public void Add(IPlaylistItem item)
        {
            try
            {
                _innerList.Add(item);
            }
            finally
            {
                Serialise();
            }
        }

        public void Clear()
        {
            try
            {
                _innerList.Clear();
            }
            finally
            {
                Serialise();
            }
        }

        public bool Contains(IPlaylistItem item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(IPlaylistItem[] array, int arrayIndex)
        {
            try
            {
                _innerList.CopyTo(array, arrayIndex);
            }
            finally
            {
                Serialise();
            }
        }

        public IEnumerator<IPlaylistItem> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        public int IndexOf(IPlaylistItem item)
        {
            return _innerList.IndexOf(item);
        }

        public void Insert(int index, IPlaylistItem item)
        {
            try
            {
                _innerList.Insert(index, item);
            }
            finally
            {
                Serialise();
            }
        }

        public bool Remove(IPlaylistItem item)
        {
            try
            {
                return _innerList.Remove(item);
            }
            finally
            {
                Serialise();
            }
        }

        public void RemoveAt(int index)
        {
            try
            {
                _innerList.RemoveAt(index);
            }
            finally
            {
                Serialise();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        /// <summary>
        /// Tries the current format first, then a bare list of PlaylistBufferItem, for which
        /// InitialCount is set to 5. If neither can be read, the state set by the constructor
        /// stays.
        /// </summary>
        private void Deserialise()
        {
            var serialised = _serialiser.Deserialize<InnerSerialisedPlaylistBuffer>(Filename);

            if (serialised != null)
            {
                _innerList = serialised.List.Select(p => p.ToPlaylistItem()).ToList();
                InitialCount = serialised.InitialCount;
            }
            else
            {
                var legacySerializedItems = _serialiser.Deserialize<List<PlaylistBufferItem>>(Filename);
                if (legacySerializedItems != null)
                {
                    _innerList = legacySerializedItems.Select(p => p.ToPlaylistItem()).ToList();
                    InitialCount = 5;
                }
            }
        }

        /// <summary>
        /// Rewrites the full buffer each time, so the cost of every change grows with the number of
        /// items.
        /// </summary>
        private void Serialise()
        {
            var items = _innerList.Select(pi => new PlaylistBufferItem(pi)).ToList();
            var result = new InnerSerialisedPlaylistBuffer { InitialCount = InitialCount, List = items };

            _serialiser.Serialise(Filename, result);
        }
    }
}
