// Stand-in helper for the Windows Runtime's property sets: a dictionary that raises MapChanged and
// tells its owner of every change (the settings stand-in saves on it).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
    public abstract class ObservableMapBase : IPropertySet
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public event MapChangedEventHandler<string, object> MapChanged;

        /// <summary>Guards reads and writes; settings saved from several threads share it.</summary>
        protected internal virtual object SyncRoot
        {
            get { return this.items; }
        }

        public object this[string key]
        {
            get
            {
                lock (this.SyncRoot)
                {
                    object value;
                    // A missing key reads as null, as a Windows Runtime property set does.
                    return this.items.TryGetValue(key, out value) ? value : null;
                }
            }

            set
            {
                bool existed;
                lock (this.SyncRoot)
                {
                    value = this.CheckValue(key, value);
                    existed = this.items.ContainsKey(key);
                    this.items[key] = value;
                    this.OnChanged();
                }

                this.Raise(existed ? CollectionChange.ItemChanged : CollectionChange.ItemInserted, key);
            }
        }

        public ICollection<string> Keys
        {
            get { lock (this.SyncRoot) { return new List<string>(this.items.Keys); } }
        }

        public ICollection<object> Values
        {
            get { lock (this.SyncRoot) { return new List<object>(this.items.Values); } }
        }

        public int Count
        {
            get { lock (this.SyncRoot) { return this.items.Count; } }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(string key, object value)
        {
            lock (this.SyncRoot)
            {
                value = this.CheckValue(key, value);
                this.items.Add(key, value);
                this.OnChanged();
            }

            this.Raise(CollectionChange.ItemInserted, key);
        }

        public void Add(KeyValuePair<string, object> item)
        {
            this.Add(item.Key, item.Value);
        }

        public bool ContainsKey(string key)
        {
            lock (this.SyncRoot)
            {
                return this.items.ContainsKey(key);
            }
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            lock (this.SyncRoot)
            {
                object value;
                return this.items.TryGetValue(item.Key, out value) && Equals(value, item.Value);
            }
        }

        public bool TryGetValue(string key, out object value)
        {
            lock (this.SyncRoot)
            {
                return this.items.TryGetValue(key, out value);
            }
        }

        public bool Remove(string key)
        {
            bool removed;
            lock (this.SyncRoot)
            {
                removed = this.items.Remove(key);
                if (removed)
                {
                    this.OnChanged();
                }
            }

            if (removed)
            {
                this.Raise(CollectionChange.ItemRemoved, key);
            }

            return removed;
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            return this.Contains(item) && this.Remove(item.Key);
        }

        public void Clear()
        {
            lock (this.SyncRoot)
            {
                this.items.Clear();
                this.OnChanged();
            }

            this.Raise(CollectionChange.Reset, null);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            lock (this.SyncRoot)
            {
                ((ICollection<KeyValuePair<string, object>>)this.items).CopyTo(array, arrayIndex);
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            lock (this.SyncRoot)
            {
                return new List<KeyValuePair<string, object>>(this.items).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>Puts a value in without raising events or telling the owner (used while loading).</summary>
        internal void Load(string key, object value)
        {
            this.items[key] = value;
        }

        /// <summary>Checks a value before it is stored; may return the value to keep.</summary>
        protected virtual object CheckValue(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            return value;
        }

        /// <summary>Called under the lock after every change.</summary>
        protected virtual void OnChanged()
        {
        }

        private void Raise(CollectionChange change, string key)
        {
            var handler = this.MapChanged;
            if (handler != null)
            {
                handler(this, new MapChangedEventArgs(change, key));
            }
        }

        private sealed class MapChangedEventArgs : IMapChangedEventArgs<string>
        {
            public MapChangedEventArgs(CollectionChange change, string key)
            {
                this.CollectionChange = change;
                this.Key = key;
            }

            public CollectionChange CollectionChange { get; private set; }

            public string Key { get; private set; }
        }
    }
}
