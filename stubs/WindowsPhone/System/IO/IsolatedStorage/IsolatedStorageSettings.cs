// Stand-in for Silverlight's System.IO.IsolatedStorage.IsolatedStorageSettings: a key/value store kept on disk in the application's
// isolated store (file "__ApplicationSettings", as on the phone), saved by Save() and when the application closes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings : IDictionary<string, object>, IDictionary
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings _application;
        private static IsolatedStorageSettings _site;
        private static readonly object Gate = new object();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly string _fileName;

        private IsolatedStorageSettings(string fileName)
        {
            _fileName = fileName;
            Load();
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                lock (Gate) return _application ??= new IsolatedStorageSettings(FileName);
            }
        }

        public static IsolatedStorageSettings SiteSettings
        {
            get
            {
                lock (Gate) return _site ??= new IsolatedStorageSettings("__SiteSettings");
            }
        }

        /// <summary>Saves the settings if they were used (the host calls this when the application closes).</summary>
        internal static void SaveIfLoaded()
        {
            _application?.Save();
            _site?.Save();
        }

        public object this[string key]
        {
            get
            {
                lock (_values)
                {
                    if (!_values.TryGetValue(key ?? throw new ArgumentNullException(nameof(key)), out var value)) throw new KeyNotFoundException(key);
                    return value;
                }
            }
            set
            {
                lock (_values) _values[key ?? throw new ArgumentNullException(nameof(key))] = value;
            }
        }

        public int Count
        {
            get
            {
                lock (_values) return _values.Count;
            }
        }

        public ICollection<string> Keys
        {
            get
            {
                lock (_values) return _values.Keys.ToList();
            }
        }

        public ICollection<object> Values
        {
            get
            {
                lock (_values) return _values.Values.ToList();
            }
        }

        public bool IsReadOnly => false;

        public void Add(string key, object value)
        {
            lock (_values) _values.Add(key, value);
        }

        public bool Contains(string key)
        {
            lock (_values) return _values.ContainsKey(key);
        }

        public bool ContainsKey(string key) => Contains(key);

        public bool Remove(string key)
        {
            lock (_values) return _values.Remove(key);
        }

        public void Clear()
        {
            lock (_values) _values.Clear();
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            lock (_values)
            {
                if (_values.TryGetValue(key, out var raw) && (raw is T || (raw == null && default(T) == null)))
                {
                    value = (T)raw;
                    return true;
                }
            }
            value = default(T);
            return false;
        }

        bool IDictionary<string, object>.TryGetValue(string key, out object value)
        {
            lock (_values) return _values.TryGetValue(key, out value);
        }

        public void Save()
        {
            List<KeyValuePair<string, object>> entries;
            lock (_values) entries = _values.ToList();
            var root = new XElement("Settings");
            foreach (var entry in entries)
            {
                var element = new XElement("Entry", new XAttribute("Key", entry.Key));
                if (entry.Value != null)
                {
                    var type = entry.Value.GetType();
                    try
                    {
                        var serializer = new DataContractSerializer(type);
                        using (var text = new StringWriter())
                        {
                            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                            {
                                serializer.WriteObject(writer, entry.Value);
                            }
                            element.Add(new XAttribute("Type", type.AssemblyQualifiedName), new XCData(text.ToString()));
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new IsolatedStorageException("Setting '" + entry.Key + "' of type " + type.FullName + " cannot be saved: " + ex.Message);
                    }
                }
                root.Add(element);
            }
            lock (Gate)
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                using (var stream = store.OpenFile(_fileName, FileMode.Create, FileAccess.Write))
                {
                    root.Save(stream);
                }
            }
        }

        private void Load()
        {
            XElement root;
            try
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!store.FileExists(_fileName)) return;
                    using (var stream = store.OpenFile(_fileName, FileMode.Open, FileAccess.Read))
                    {
                        root = XElement.Load(stream);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is IsolatedStorageException)
            {
                return;
            }
            foreach (var element in root.Elements("Entry"))
            {
                string key = (string)element.Attribute("Key");
                string typeName = (string)element.Attribute("Type");
                if (key == null) continue;
                if (typeName == null)
                {
                    _values[key] = null;
                    continue;
                }
                var type = Type.GetType(typeName, false);
                if (type == null) continue;
                try
                {
                    using (var reader = XmlReader.Create(new StringReader(element.Value)))
                    {
                        _values[key] = new DataContractSerializer(type).ReadObject(reader);
                    }
                }
                catch (Exception)
                {
                    // A value whose type changed shape since it was saved is dropped, as a failed deserialisation would on the phone.
                }
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            lock (_values) return _values.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);

        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item)
        {
            lock (_values) return _values.Contains(item);
        }

        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            lock (_values) ((ICollection<KeyValuePair<string, object>>)_values).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => Remove(item.Key);

        object IDictionary.this[object key]
        {
            get => this[(string)key];
            set => this[(string)key] = value;
        }

        bool IDictionary.IsFixedSize => false;

        ICollection IDictionary.Keys => (ICollection)Keys;

        ICollection IDictionary.Values => (ICollection)Values;

        bool ICollection.IsSynchronized => true;

        object ICollection.SyncRoot => _values;

        void IDictionary.Add(object key, object value) => Add((string)key, value);

        bool IDictionary.Contains(object key) => key is string s && Contains(s);

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            lock (_values) return new Dictionary<string, object>(_values).GetEnumerator();
        }

        void IDictionary.Remove(object key) => Remove((string)key);

        void ICollection.CopyTo(Array array, int index)
        {
            lock (_values) ((ICollection)_values).CopyTo(array, index);
        }
    }
}
