/*
 * Stores objects as JSON files under paths resolved by the base class. Saves and loads run on the
 * thread pool and take the shared SerializeLock, so reads and writes through any AndroidFileIOBase
 * subclass using that lock do not overlap. The first save in the process also makes sure the
 * version folder exists. Load failures are logged and come back as null.
 */
namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Android.Content;
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private.Serialisation;
    using Newtonsoft.Json;

    /// <summary>
    /// Serialises and deserialises objects to and from storage.
    /// Uses the android filesystem.
    /// </summary>
    public class AndroidSerialiser : AndroidFileIOBase, IExtendedSerialiser
	{
        /// <summary>
        /// Null members are left out of the JSON. Default values are ignored too, so an int of 0 or
        /// a bool false is not written and on load keeps whatever the constructor gave it.
        /// </summary>
        private readonly JsonSerializerSettings _minimalSettings;
        /// <summary>
        /// Static, so the version folder check runs once per process, not once per instance.
        /// </summary>
        private static bool _hasInitialised;
        public AndroidSerialiser(Context context) : base(context)
        {
            _minimalSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            };
        }

		public Task SaveAsync<T>(string fileName, T obj) where T : class
		{
			return Task.Run(() => {
				var fullPath = CreateFullFilePathFromFileName(fileName);

                lock (SerializeLock)
                {
					EnsureVersionedFilePathExists();

                    // File.CreateText truncates the file before serialisation. If SerializeObject
                    // throws, the exception is logged and the file is left empty.
                    using (var sw = File.CreateText(fullPath))
                    {
						try
						{
							var json = JsonConvert.SerializeObject(obj, Formatting.None, _minimalSettings);
							sw.Write(json);
						}
						catch (Exception ex)
						{
							Logger.Error(this, "Failed to serialize file: {0}. Encountered exception: {1}", fullPath, ex);

							if (Debugger.IsAttached && !(ex is FileNotFoundException))
							{
								Debugger.Break();
							}
						}
                    }
                }
			});
		}

		/// <summary>
		/// Called only while SerializeLock is held, so the flag check and the directory creation
		/// are not raced.
		/// </summary>
		private void EnsureVersionedFilePathExists()
		{
			if (_hasInitialised)
				return;
			// ensure that we've got some brand new crisp space for our lovely version folder
			var versionFolderPath = GetVersionFilePath();
			if (!Directory.Exists(versionFolderPath))
				Directory.CreateDirectory(versionFolderPath);
			_hasInitialised = true;
		}

		public Task<T> LoadAsync<T>(string fileName) where T : class
		{
			var fullPath = CreateFullFilePathFromFileName(fileName);
			return LoadAsyncCore<T>(fullPath);
		}

		/// <summary>
		/// isExternalStorage is not used. The result is true unless Delete throws, which faults the
		/// task.
		/// </summary>
		public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
		{
			return Task.Run(() =>
			{
				Delete(fileName);

				return true;
			});
		}

		public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
		{
			return Task.Run(() =>
			{
				return Exists(fileName);
			});
		}

		/// <summary>
		/// Files are read one after another, and entries that come back null, from a missing or
		/// unreadable file, are skipped. The full paths from EnumerateFiles go straight to
		/// LoadAsyncCore, because LoadAsync would resolve them a second time.
		/// </summary>
		public async Task<IList<T>> LoadAllAsync<T>(string path) where T : class
		{
			var items = new List<T>();

			IEnumerable<string> fileNames = new List<string>();

			if (Directory.Exists(this.CreateFullFilePathFromFileName(path)))
			{
				fileNames = Directory.EnumerateFiles(this.CreateFullFilePathFromFileName(path));
			}

			foreach (var fullPath in fileNames)
			{
				var value = await LoadAsyncCore<T>(fullPath);
				if (value != null)
				{
					items.Add(value);
				}
			}

			return items;
		}

		private Task<T> LoadAsyncCore<T>(string fullPath) where T : class
		{
			return Task.Run(() => {
				try
				{
					lock (SerializeLock)
					{
                        // Any read failure, including a missing file, passes to the handlers
                        // below. A missing file therefore gives null.
                        var json = File.ReadAllText(fullPath);
						return JsonConvert.DeserializeObject<T>(json, _minimalSettings);
					}
				}
				catch (FileNotFoundException)
				{
                    return default(T);
				}
                catch (Exception ex)
                {
                    // Other failures, such as a missing directory or malformed JSON, are logged
                    // here and also give null.
                    Logger.Error(this, "Failed to deserialize file: {0}. Encountered exception: {1}", fullPath, ex);

                    if (Debugger.IsAttached && !(ex is FileNotFoundException))
                    {
                        Debugger.Break();
                    }

                    return default(T);
                }
			});
		}
	}
}
