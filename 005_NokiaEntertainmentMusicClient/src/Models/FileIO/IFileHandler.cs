using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Serialisation;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.FileIO
{
    public interface IFileHandler
    {
        Task SaveAsync<T>(string fileName, T obj) where T : class;
        Task<T> LoadAsync<T>(string fileName) where T : class;
        Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false);
        Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false);
        Task CopyToAsync(IInputStream input, string fileName);
        Task<MemoryStream> ReadFromAsync(string fileName);
        T Load<T>(string saveName) where T : class;
        void Save<T>(string saveName, T data) where T : class;
        void Delete(string saveName);
        Boolean Exists(string saveName);
    }
}
