/*
 * Stores typed values in the app's local settings container. Save writes under a key of at most
 * 255 characters, and Get casts the stored value back, returning default(T) when the key is
 * missing or the cast fails.
 */
using Windows.Foundation.Collections;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal sealed class SettingsService : ISettingsService
    {
        private readonly IPropertySet _localSettings = ApplicationData.Current.LocalSettings.Values;

        public void Save<T>(string key, T value)
        {
            // A null key throws here before anything is stored, and an existing value under the
            // same key is overwritten.
            if (key.Length > 255)
            {
                throw new System.ArgumentOutOfRangeException("key", "Key cannot be longer than 255");
            }

            _localSettings[key] = value;
        }

        public T Get<T>(string key)
        {
            // Somebody may pass us a wrongly typed object. Assume that they really want 
            // to know. In this case, remove the object, and issue default.

            if (_localSettings.ContainsKey(key))
            {
                try
                {
                    // Stored values come back boxed, so unboxing needs the exact type: a value
                    // saved as int and read with Get<long> throws, is removed, and yields 0.
                    return (T) _localSettings[key];
                }
                catch (System.InvalidCastException)
                {
                    _localSettings.Remove(key);
                }
            }

            // Fallthru
            return default(T);
        }

        public bool ContainsKey(string key)
        {
            return _localSettings.ContainsKey(key);
        }

        public void RemoveKey(string key)
        {
            _localSettings.Remove(key);
        }
    }
}
