using System.Collections.Generic;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    /// <summary>
    /// A bounded map: reading or adding an entry makes it the most recent, and adding past the
    /// capacity drops the least recently used entry. Thread safe.
    /// </summary>
    internal sealed class LeastRecentlyUsedCache<TKey, TValue>
    {
        private readonly int _capacity;
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _map;
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _order = new LinkedList<KeyValuePair<TKey, TValue>>();
        private readonly object _lock = new object();

        public LeastRecentlyUsedCache(int capacity)
        {
            _capacity = capacity < 1 ? 1 : capacity;
            _map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        }

        public int Count
        {
            get { lock (_lock) { return _map.Count; } }
        }

        public TValue this[TKey key]
        {
            get
            {
                lock (_lock)
                {
                    var node = _map[key];
                    _order.Remove(node);
                    _order.AddFirst(node);
                    return node.Value.Value;
                }
            }
        }

        public bool Contains(TKey key)
        {
            lock (_lock)
            {
                return _map.ContainsKey(key);
            }
        }

        /// <summary>
        /// Adds or replaces the entry for key.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> existing;
                if (_map.TryGetValue(key, out existing))
                {
                    _order.Remove(existing);
                }

                var node = new LinkedListNode<KeyValuePair<TKey, TValue>>(new KeyValuePair<TKey, TValue>(key, value));
                _order.AddFirst(node);
                _map[key] = node;

                while (_map.Count > _capacity)
                {
                    var last = _order.Last;
                    _order.RemoveLast();
                    _map.Remove(last.Value.Key);
                }
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _map.Clear();
                _order.Clear();
            }
        }
    }
}
