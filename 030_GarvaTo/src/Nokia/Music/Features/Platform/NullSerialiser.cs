/*
 * Implements ISerialiser without touching any storage: saves and deletes do nothing, every load
 * returns null, and existence checks answer without looking.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Serialisation;

namespace Nokia.Music.Features.Platform
{
    internal sealed class NullSerialiser : ISerialiser
    {
        public T Load<T>(string saveName) where T : class
        {
            return null;
        }

        public void Save<T>(string saveName, T data) where T : class
        {
        }

        public void Delete(string saveName, bool isExternalStorage = false)
        {
        }

        /// <summary>
        /// Returns false because nothing is ever stored.
        /// </summary>
        public bool Exists(string saveName, bool isExternalStorage = false)
        {
            return false;
        }

        public Task SaveAsync<T>(string fileName, T obj) where T : class
        {
            // Task.FromResult gives a Task that has already completed, so awaiting a save returns
            // at once.
            return Task.FromResult<object>(null);
        }

        public Task<T> LoadAsync<T>(string fileName) where T : class
        {
            return Task.FromResult<T>(null);
        }

        public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
        {
            return Task.FromResult(true);
        }

        public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
        {
            // Completes with true for any file name, and DeleteAsync likewise completes with true.
            return Task.FromResult(true);
        }
    }
}
