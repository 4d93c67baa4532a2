/*
 * Saves a log level and the side that set it, client or server, to a small pipe-delimited file
 * through the injected file operations, and reads them back. LoadSavedLogLevelAsync fills the
 * shared _logLevel and _configSource fields, SaveLogLevelAsync overwrites the fields and the file,
 * and DeleteAsync clears both. A client-set level blocks any server-sourced save or delete.
 * Because the field starts at the enum's default, a client entry already on disk is honoured only
 * once load has read it. File errors are logged and swallowed, never thrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Diagnostics
{
    public class EnhancedLoggingConfiguration : IEnhancedLoggingConfiguration
    {
        private const string Filename = "LiveLogErrorLevel.dat";
        private readonly IFileOperations _fileOperations;
        /// <summary>
        /// All three public methods write these fields, and the precedence checks read them, so
        /// they hold the result of the last call rather than the file's contents.
        /// </summary>
        private LogLevel _logLevel;
        private EnhancedLoggingConfigSource _configSource;

        public LogLevel LogLevel
        {
            get { return _logLevel; }
        }

        internal EnhancedLoggingConfigSource ConfigSource
        {
            get { return _configSource; }
        }

        public EnhancedLoggingConfiguration(IFileOperations fileOperations)
        {
            _fileOperations = fileOperations;
        }

        public async Task<LogLevel> LoadSavedLogLevelAsync()
        {
            try
            {
                // A null stream and a FileNotFoundException both fall back to GetDefaultLogLevel;
                // an empty file or any other failure returns None directly.
                using (Stream stream = await _fileOperations.ReadFileStreamAsync(Filename))
                {
                    if (stream == null)
                    {
                        return GetDefaultLogLevel();
                    }

                    var reader = new StreamReader(stream);
                    string content = reader.ReadToEnd();

                    if (string.IsNullOrEmpty(content))
                    {
                        return LogLevel.None;
                    }

                    string[] items = content.Split('|');

                    // Only a record with exactly three fields is parsed; anything else returns
                    // whatever _logLevel already held. The third field, the expiry, is never read
                    // here.
                    if (items.Length == 3)
                    {
                        // Parsing ignores case and writes straight into the field; on failure None
                        // is returned while _configSource keeps its old value.
                        if (!Enum.TryParse(items[1], true, out _logLevel))
                        {
                            return LogLevel.None;
                        }

                        // A tag other than C or S keeps the parsed level but marks the source
                        // None, so later server calls are not blocked.
                        switch (items[0])
                        {
                            case "C":
                                _configSource = EnhancedLoggingConfigSource.Client;
                                break;

                            case "S":
                                _configSource = EnhancedLoggingConfigSource.Server;
                                break;

                            default:
                                _configSource = EnhancedLoggingConfigSource.None;
                                break;
                        }
                    }
                    return _logLevel;
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, ex.Message);

                if (ex is FileNotFoundException)
                {
                    return GetDefaultLogLevel();
                }

                return LogLevel.None;
            }
        }

        public async Task SaveLogLevelAsync(EnhancedLoggingConfigSource configSource, LogLevel logLevel, DateTime expiry)
        {
            // Client requests always pass; a server request passes only while the stored source is
            // not Client.
            if (configSource == EnhancedLoggingConfigSource.Server && _configSource == EnhancedLoggingConfigSource.Client)
            {
                // Client settings take precedence. Do not consider changing the configSource or the LogLevel
                Logger.Info(this, "Client has enabled logging, ignoring service value");
                return;
            }

            // The fields change before the write, so a failed write still leaves the new level in
            // memory.
            _logLevel = logLevel;
            _configSource = configSource;

            // By now _configSource equals configSource, so DeleteAsync's own precedence check
            // always passes here.
            if (logLevel == LogLevel.None)
            {
                await DeleteAsync(configSource);
                return;
            }

            try
            {
                using (Stream stream = await _fileOperations.CreateFileWriteStreamAsync(Filename))
                {
                    // Produces e.g. "S|<level name>|<expiry>", with the expiry in round-trip "O"
                    // format, giving the three fields that load expects.
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(string.Format("{0}|{1}|{2:O}", configSource == EnhancedLoggingConfigSource.Server ? "S" : "C", logLevel, expiry));
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, ex.Message);
            }
        }

        public async Task DeleteAsync(EnhancedLoggingConfigSource configSource)
        {
            if (configSource == EnhancedLoggingConfigSource.Server && _configSource == EnhancedLoggingConfigSource.Client)
            {
                // Client settings take precedence
                Logger.Info(this, "Client has enabled logging, ignoring server source delete");
                return;
            }

            // State is cleared before the delete, so a failed delete leaves the file on disk and
            // the next load restores it.
            _configSource = EnhancedLoggingConfigSource.None;
            _logLevel = LogLevel.None;

            try
            {
                await _fileOperations.DeleteAsync(Filename);
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Exception when deleting configured loglevel file {0}: {1}", Filename, ex);
            }
        }

        private LogLevel GetDefaultLogLevel()
        {
            return LogLevel.None;
        }
    }
}
