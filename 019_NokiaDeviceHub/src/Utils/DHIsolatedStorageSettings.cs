/*
 * Adapts IsolatedStorageSettings to the ISettings interface by forwarding every member to the
 * wrapped store, with Save persisting whatever was set, added or removed.
 */
using Nokia.DeviceHub.Models;
using System.IO.IsolatedStorage;

namespace Nokia.DeviceHub.Utils
{
    public class DHIsolatedStorageSettings : ISettings
    {
        private IsolatedStorageSettings iso;
        public DHIsolatedStorageSettings(IsolatedStorageSettings isolatedStorage)
        {
            this.iso = isolatedStorage;
        }

        public object this[string key]
        {
            get
            {
                return iso[key];
            }
            set
            {
                iso[key] = value;                
            }
        }

        public bool Contains(string key)
        {
            return iso.Contains(key);
        }

        public void Save()
        {
            iso.Save();
        }

        public void Add(string key, object value)
        {
            iso.Add(key, value);
        }

        /// <summary>
        /// Gives the same answer as Contains, since both call the store's Contains.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return iso.Contains(key);
        }

        public bool Remove(string key)
        {
            return iso.Remove(key);
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            // When the key is absent this returns false and value is left at default(T).
            return iso.TryGetValue(key, out value);
        }
    }
}
