/*
 * Writes log messages as lines to a text file in the app's local folder, replacing any existing
 * file with that name when it is first created. LogLine hands each message to a background task,
 * and LogLineAsync creates the file on its first call. A one-slot semaphore lets only one append
 * run at a time, and a failure to create the file turns off logging.
 */
namespace Nokia.Entertainment.Music.Client.Models.Errors {
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.ApplicationModel;
    using Windows.Storage;

    /// <summary>
    /// This class is meant to create and write to a text log file.
    /// </summary>
    public class FileLogger : LoggerBase {
        private readonly string _name;
        private StorageFile _storageFile;
        /// <summary>
        /// Starts with a count of 1, so at most one append holds it.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1);
        private bool _enabled=true;

        public FileLogger(LogLevel level, string name)
            : base(level) {
            this._name = name;
        }

        protected override void LogLine(String message) {
            if (_enabled) {
                // The task is not awaited, so the caller returns before the line is written.
                Task.Run(async () => await LogLineAsync(message));
            }
        }

        private async Task LogLineAsync(string message) {
            
            if (this._storageFile == null) {
                // For example, the name "Music Client" gives "Music_Client.log".
                var fileName = this._name.Replace(" ", "_") + ".log";
                try {
                    this._storageFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                } catch (Exception) {
                    // Later LogLine calls then start no writes.
                    _enabled = false;
                }
            }
            await this._semaphoreSlim.WaitAsync();

            try {
                await Task.Run(async () => {
                    try {
                        // Exceptions here are swallowed, so a failed append loses only that
                        // message.
                        await FileIO.AppendLinesAsync(this._storageFile, new[] {message});
                    } catch (Exception) {
                        //ignore
                    }
                });
            } finally {
                this._semaphoreSlim.Release();
            }
        }
    }
}
