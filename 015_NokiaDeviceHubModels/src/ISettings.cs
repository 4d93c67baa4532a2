/*
 * Key-value settings store with indexer, add, contains, remove, typed TryGetValue and a separate
 * Save call.
 */
using System;

namespace Nokia.DeviceHub.Models
{
    public interface ISettings
    {
        object this[String key] { get; set; }

        void Add(String key, Object value);

        bool Contains(String key);

        bool Remove(String key);

        void Save();

        Boolean TryGetValue<T>(String key, out T value);
    }
}
