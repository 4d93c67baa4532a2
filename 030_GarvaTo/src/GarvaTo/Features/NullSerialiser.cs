/*
 * Implements the serialiser interface with no storage behind it. Saves complete at once and keep
 * nothing, loads give null, LoadAll gives an empty list, and delete and exists report true.
 */
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Serialisation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    public sealed class NullSerialiser : IExtendedSerialiser
    {
        public Task SaveAsync<T>(string fileName, T obj) where T : class
        {
            return Task.FromResult<object>(null);
        }

        public Task<T> LoadAsync<T>(string fileName) where T : class
        {
            return Task.FromResult<T>(null);
        }

        public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
        {
            return Task.FromResult<bool>(true);
        }

        public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
        {
            // Because this reports true, callers see every file as present, yet loading it still
            // yields null.
            return Task.FromResult<bool>(true);
        }

        public Task<IList<T>> LoadAllAsync<T>(string path) where T : class
        {
            return Task.FromResult<IList<T>>(new List<T>());
        }
    }
}
