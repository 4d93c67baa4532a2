using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Newtonsoft.Json;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Private.Serialisation;

namespace FeaturesNokia.Tests
{
    /// <summary>
    /// The host's part for the tests: a data folder of its own (deleted afterwards), the SQLite
    /// plugin's connections opened there as the Android factory opens them, and file storage for
    /// the serialiser.
    /// </summary>
    internal sealed class TestHost : ISQLiteConnectionFactory, ISerialiser, IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FeaturesNokia.Tests", Guid.NewGuid().ToString("N"));

        private readonly List<ISQLiteConnection> _connections = new List<ISQLiteConnection>();

        public TestHost()
        {
            Directory.CreateDirectory(this._folder);
        }

        /// <summary>
        /// Creates the music database context the app registers.
        /// </summary>
        public MusicDataContext CreateMusicDataContext()
        {
            return new MusicDataContext(new MusicDatabaseInitializer(this, this));
        }

        public ISQLiteConnection Create(string address)
        {
            var connection = new SQLiteConnection(Path.Combine(this._folder, address), storeDateTimeAsTicks: false);
            this._connections.Add(connection);
            return connection;
        }

        public Task SaveAsync<T>(string fileName, T obj) where T : class
        {
            File.WriteAllText(Path.Combine(this._folder, fileName), JsonConvert.SerializeObject(obj));
            return Task.CompletedTask;
        }

        public Task<T> LoadAsync<T>(string fileName) where T : class
        {
            string path = Path.Combine(this._folder, fileName);
            return Task.FromResult(File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : null);
        }

        public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
        {
            string path = Path.Combine(this._folder, fileName);
            bool existed = File.Exists(path);
            File.Delete(path);
            return Task.FromResult(existed);
        }

        public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
        {
            return Task.FromResult(File.Exists(Path.Combine(this._folder, fileName)));
        }

        public void Dispose()
        {
            this._connections.ForEach(c => c.Close());
            Directory.Delete(this._folder, true);
        }
    }
}
