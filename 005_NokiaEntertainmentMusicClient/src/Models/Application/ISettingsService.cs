using Windows.Foundation.Collections;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal interface ISettingsService
    {
        void Save<T>(string key, T value);
        T Get<T>(string key);
        bool ContainsKey(string key);
        void RemoveKey(string key);
    }
}
