using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features;
using GarvaTo.Features.ClientSpecific;
using Newtonsoft.Json;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// The host's part for the tests: a data folder of its own (deleted afterwards) for the
    /// databases and files, a dispatcher that runs work at once, and a network that is up.
    /// </summary>
    internal sealed class TestHost : IFileOperations, IDispatcher, ISerialiser, INetworkStatus, IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FeaturesGarvaTo.Tests", Guid.NewGuid().ToString("N"));

        public TestHost()
        {
            Directory.CreateDirectory(_folder);
        }

        public bool IsNetworkAvailable
        {
            get { return true; }
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        private string Full(string path)
        {
            return Path.IsPathRooted(path) ? path : Path.Combine(_folder, path);
        }

        // IFileOperations
        public Task CleanDirectoryAsync(string directory)
        {
            foreach (var file in Directory.GetFiles(Full(directory)))
            {
                File.Delete(file);
            }

            return Task.CompletedTask;
        }

        public Task CreateDirectoryIfDoesntExistAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<Stream> CreateFileWriteStreamAsync(string path)
        {
            return Task.FromResult<Stream>(File.Create(Full(path)));
        }

        public string CreateFullNativePath(string path, bool includeVersion = true)
        {
            return Full(path);
        }

        public Uri CreateFullNativeUri(string path)
        {
            return new Uri(Full(path));
        }

        public Task DeleteAsync(string saveName)
        {
            File.Delete(Full(saveName));
            return Task.CompletedTask;
        }

        public Task<bool> DirectoryExistsAsync(string directory)
        {
            return Task.FromResult(Directory.Exists(Full(directory)));
        }

        public Task<bool> ExistsAsync(string saveName)
        {
            return Task.FromResult(File.Exists(Full(saveName)));
        }

        public Task<IEnumerable<string>> FetchFilesInDirectoryAsync(string path)
        {
            return Task.FromResult(Directory.GetFiles(Full(path)).Select(Path.GetFileName));
        }

        public Task<IEnumerable<string>> FetchFilesInRootAsync()
        {
            return FetchFilesInDirectoryAsync(_folder);
        }

        public Task<Stream> ReadFileStreamAsync(string path)
        {
            return Task.FromResult<Stream>(File.OpenRead(Full(path)));
        }

        public bool IsLocalPath(string path)
        {
            return true;
        }

        public Task MoveFile(string path, string destinationPath, bool encrypt = false)
        {
            File.Move(Full(path), Full(destinationPath), true);
            return Task.CompletedTask;
        }

        // IDispatcher: work runs on the calling thread (background work on the thread pool).
        public void ToBackground(Task task)
        {
        }

        public void ToBackground(Func<Task> task)
        {
            Task.Run(task);
        }

        public void ToBackground(Action task)
        {
            Task.Run(task);
        }

        public void ToUi(Action action)
        {
            action();
        }

        public Task ToUiAsync(Action action)
        {
            action();
            return Task.CompletedTask;
        }

        public void ToUi(Func<Task> task)
        {
            task().Wait();
        }

        public void ToUiLazy(Action action)
        {
            action();
        }

        public Task ToUiLazyAsync(Action action)
        {
            return ToUiAsync(action);
        }

        public void ToUiLazy(Func<Task> action)
        {
            action().Wait();
        }

        public Task ToUiLazyAsync(Func<Task> action)
        {
            return action();
        }

        public void Wrap(Func<Task> task)
        {
            task().Wait();
        }

        public void Wrap(Task task)
        {
            task.Wait();
        }

        // ISerialiser
        public Task SaveAsync<T>(string fileName, T obj) where T : class
        {
            File.WriteAllText(Full(fileName), JsonConvert.SerializeObject(obj));
            return Task.CompletedTask;
        }

        public Task<T> LoadAsync<T>(string fileName) where T : class
        {
            return Task.FromResult(File.Exists(Full(fileName)) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(Full(fileName))) : null);
        }

        public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
        {
            bool existed = File.Exists(Full(fileName));
            File.Delete(Full(fileName));
            return Task.FromResult(existed);
        }

        public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
        {
            return Task.FromResult(File.Exists(Full(fileName)));
        }
    }
}
