// Stand-in for Windows.UI.Xaml.ResourceDictionary (Windows Runtime) (keyed resources with merged dictionaries; the application's one
// also answers the built-in theme resources).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Xaml
{
    public class ResourceDictionary : DependencyObject, IDictionary<object, object>, IDictionary, StandIn.Xaml.Core.IResourceScope
    {
        private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();
        private Uri _source;

        public ResourceDictionary()
        {
        }

        /// <summary>Set for the application's dictionary: misses fall back to the built-in theme resources.</summary>
        internal bool IncludesTheme { get; set; }

        public PresentationFrameworkCollection<ResourceDictionary> MergedDictionaries { get; } = new PresentationFrameworkCollection<ResourceDictionary>();

        /// <summary>A dictionary loaded from another .xaml file.</summary>
        public Uri Source
        {
            get => _source;
            set
            {
                _source = value;
                if (value != null) StandIn.WinRT.XamlLoader.LoadInto(this, value);
            }
        }

        public object this[object key]
        {
            get => TryGet(key, out var value) ? value : null;
            set => _entries[key] = value;
        }

        public int Count => _entries.Count;

        public bool IsReadOnly => false;

        public ICollection<object> Keys => _entries.Keys;

        public ICollection<object> Values => _entries.Values;

        public void Add(object key, object value)
        {
            if (_entries.ContainsKey(key)) throw new ArgumentException("An item with the same key has already been added: " + key);
            _entries.Add(key, value);
        }

        public bool Contains(object key) => TryGet(key, out _);

        public bool ContainsKey(object key) => Contains(key);

        public bool Remove(object key) => _entries.Remove(key);

        public void Clear() => _entries.Clear();

        public bool TryGetValue(object key, out object value) => TryGet(key, out value);

        internal bool TryGetLocal(object key, out object value)
        {
            if (key != null && _entries.TryGetValue(key, out value)) return true;
            for (int i = MergedDictionaries.Count - 1; i >= 0; i--)
            {
                if (MergedDictionaries[i].TryGetLocal(key, out value)) return true;
            }
            value = null;
            return false;
        }

        bool StandIn.Xaml.Core.IResourceScope.TryGetLocalResource(object key, out object value) => TryGetLocal(key, out value);

        private bool TryGet(object key, out object value)
        {
            if (TryGetLocal(key, out value)) return true;
            if (IncludesTheme && key is string name && StandIn.WinRT.ThemeResources.TryGet(name, out value)) return true;
            value = null;
            return false;
        }

        public IEnumerator<KeyValuePair<object, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _entries.GetEnumerator();

        void ICollection<KeyValuePair<object, object>>.Add(KeyValuePair<object, object> item) => Add(item.Key, item.Value);

        bool ICollection<KeyValuePair<object, object>>.Contains(KeyValuePair<object, object> item) => _entries.Contains(item);

        void ICollection<KeyValuePair<object, object>>.CopyTo(KeyValuePair<object, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<object, object>>)_entries).CopyTo(array, arrayIndex);

        bool ICollection<KeyValuePair<object, object>>.Remove(KeyValuePair<object, object> item) => _entries.Remove(item.Key);

        bool IDictionary.IsFixedSize => false;

        ICollection IDictionary.Keys => _entries.Keys;

        ICollection IDictionary.Values => _entries.Values;

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => _entries;

        void IDictionary.Add(object key, object value) => Add(key, value);

        bool IDictionary.Contains(object key) => Contains(key);

        IDictionaryEnumerator IDictionary.GetEnumerator() => _entries.GetEnumerator();

        void IDictionary.Remove(object key) => Remove(key);

        void ICollection.CopyTo(Array array, int index) => ((ICollection)_entries).CopyTo(array, index);
    }
}
