/*
 * Saves and loads reference-type objects by file name, and deletes or checks for files, optionally
 * on external storage, all asynchronously.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Private.Serialisation
{
    public interface ISerialiser
    {
        Task SaveAsync<T>(string fileName, T obj) where T : class;
        Task<T> LoadAsync<T>(string fileName) where T : class;
        Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false);
        Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false);
    }
}
