/*
 * Stores objects as JSON files and reads them back, running each file operation on the thread pool
 * through Task.Run. File names are turned into full paths by the base class's
 * CreateFullFilePathFromFileName. Saves and single-file loads both hold SerializeLock, so this
 * class never reads a file while it is writing one. The first save in the process creates the
 * versioned directory before writing. Loads return null for missing or unreadable files instead of
 * throwing, and LoadAllAsync reads each file in a directory in turn and keeps only the non-null
 * results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    public class AndroidSerialiser : AndroidFileIOBase, IExtendedSerialiser
    {
        /// <summary>
        /// Used for both writing and reading, so null properties and properties equal to their
        /// type's default are left out of the JSON; an int of 0 is not written and reads back as 0.
        /// </summary>
        private readonly JsonSerializerSettings _minimalSettings;
        /// <summary>
        /// Static, so it is shared by every instance: after the first save anywhere in the process,
        /// the directory check is skipped.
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
            return Task.Run(
                () =>
                {
                    var fullPath = CreateFullFilePathFromFileName(fileName);

                    lock (SerializeLock)
                    {
                        // Runs inside the lock so two concurrent first saves cannot race on the
                        // flag and the directory creation.
                        EnsureVersionedFilePathExists();

                        using (var writer = File.CreateText(fullPath))
                        {
                            try
                            {
                                // Any exception here is logged and swallowed, so the returned task
                                // still completes without a fault.
                                var json = JsonConvert.SerializeObject(obj, Formatting.None, _minimalSettings);

                                writer.Write(json);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(this, "Failed to serialize file: {0}. Encountered exception: {1}",
                                    fullPath, e);

                                // Stops in an attached debugger for unexpected errors; without a
                                // debugger the failure is only logged.
                                if (Debugger.IsAttached && !(e is FileNotFoundException))
                                {
                                    Debugger.Break();
                                }
                            }
                        }
                    }
                });
        }

        private void EnsureVersionedFilePathExists()
        {
            if (!_hasInitialised)
            {
                var dir = GetVersionFilePath();
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                _hasInitialised = true;
            }
        }

        public Task<T> LoadAsync<T>(string fileName) where T : class
        {
            var fullPath = CreateFullFilePathFromFileName(fileName);
            return LoadAsyncCore<T>(fullPath);
        }

        public Task<bool> DeleteAsync(string fileName, bool isExternalStorage = false)
        {
            return Task.Run(() =>
            {
                Delete(fileName);
                // Reports true whenever Delete returns; if Delete throws, the task faults instead.
                return true;
            });
        }

        public Task<bool> ExistsAsync(string fileName, bool isExternalStorage = false)
        {
            return Task.Run(() => { return Exists(fileName); });
        }

        public async Task<IList<T>> LoadAllAsync<T>(string path) where T : class
        {
            var filelist = new List<T>();
            // Starts empty so that a missing directory gives an empty list rather than null.
            IEnumerable<string> filePaths = new List<string>();
            if (Directory.Exists(CreateFullFilePathFromFileName(path)))
            {
                filePaths= Directory.EnumerateFiles(CreateFullFilePathFromFileName(path));    
            }
            foreach (var filePath in filePaths)
            {
                // Each file is awaited before the next one starts, so the loads run one at a time
                // and each takes the lock separately.
                var item = await LoadAsyncCore<T>(filePath);
                // Drops the nulls returned for missing or undeserialisable files.
                if (item!=null)
                    filelist.Add(item);
            }
            return filelist;
        }

        private Task<T> LoadAsyncCore<T>(string fullPath) where T : class
        {
            return Task.Run((Func<T>) delegate
            {
                try
                {
                    lock (SerializeLock)
                    {
                        var json = File.ReadAllText(fullPath);
                        return JsonConvert.DeserializeObject<T>(json, _minimalSettings);
                    }
                }

                catch (FileNotFoundException)
                {
                    // A missing file is an expected case and returns null without logging.
                    return default(T);
                }

                catch (Exception e)
                {
                    // Other errors such as malformed JSON are logged and also give null, so a
                    // caller sees the same result as for a missing file.
                    Logger.Error(this, "Failed to deserialize file: {0}. Encountered exception: {1}",
                        fullPath, e);

                    if (Debugger.IsAttached && !(e is FileNotFoundException))
                    {
                        Debugger.Break();
                    }

                    return default(T);
                }
            });
        }
    }
}
