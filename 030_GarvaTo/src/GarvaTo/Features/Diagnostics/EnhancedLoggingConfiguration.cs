/*
 * Reads and writes the enhanced log level that is kept in a local file, together with which side
 * set it: the client or the server. The file holds one line, "S|level|expiry" or "C|level|expiry".
 * SaveLogLevelAsync writes it, DeleteAsync removes it, and LoadSavedLogLevelAsync parses it back
 * into the cached _logLevel and _configSource fields. A level set by the client takes precedence
 * over the server: server saves and deletes are ignored while the cached source is Client. For
 * that reason, load the file before server values arrive.
 */
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.ClientLogs;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace GarvaTo.Features.Diagnostics
{
    /// <summary>
    /// Manages the current log level persisted to local storage (and the expiry time for that level).
    /// </summary>
    public class EnhancedLoggingConfiguration : IEnhancedLoggingConfiguration
    {
        const string Filename = "LiveLogErrorLevel.dat";

        readonly IFileOperations _fileOperations;
        /// <summary>
        /// Cached level returned by LogLevel. Load, save and delete all update it, so it reflects
        /// the last of these calls.
        /// </summary>
        LogLevel _logLevel;
        /// <summary>
        /// Records who set the current level. The guards in SaveLogLevelAsync and DeleteAsync read
        /// it to stop the server overriding the client.
        /// </summary>
        EnhancedLoggingConfigSource _configSource;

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
                using (Stream stream = await _fileOperations.ReadFileStreamAsync(Filename))
                {
                    // A missing file can show up either as a null stream or as a
                    // FileNotFoundException. Both lead to GetDefaultLogLevel.
                    if (stream == null)
                    {
                        return GetDefaultLogLevel();
                    }

                    string result = new StreamReader(stream).ReadToEnd();
                    if (string.IsNullOrEmpty(result))
                    {
                        return LogLevel.None;
                    }

                    var resultParts = result.Split('|');
                    // The line must split into exactly three parts. Otherwise the cached _logLevel
                    // is returned unchanged and the source is not updated. Only the source and
                    // level parts are read here.
                    if (resultParts.Length == 3)
                    {
                        // Parsing ignores case, so "verbose" and "Verbose" give the same level.
                        // Any unknown name yields None.
                        if (!Enum.TryParse(resultParts[1], true, out _logLevel))
                        {
                            return LogLevel.None;
                        }

                        switch (resultParts[0])
                        {
                            case "C":
                                _configSource = EnhancedLoggingConfigSource.Client;
                                break;

                            case "S":
                                _configSource = EnhancedLoggingConfigSource.Server;
                                break;

                            // An unknown source letter still keeps the parsed level, but clears
                            // the source. After that, a later server save is no longer blocked.
                            default:
                                _configSource = EnhancedLoggingConfigSource.None;
                                break;
                        }
                    }

                    return _logLevel;
                }
            }
            catch (Exception exception)
            {
                Logger.Warning(this, exception.Message);
                if (exception is FileNotFoundException)
                {
                    return GetDefaultLogLevel();
                }

                return LogLevel.None;
            }
        }

        public async Task SaveLogLevelAsync(EnhancedLoggingConfigSource configSource, LogLevel logLevel, DateTime expiry)
        {
            // Example: the client saved "C|L|…", so a later Save(Server, …) changes neither the
            // file nor the cached fields.
            if (configSource == EnhancedLoggingConfigSource.Server && _configSource == EnhancedLoggingConfigSource.Client)
            {
                Logger.Info(this, "Client has enabled logging, ignoring service value");
                return;
            }

            _logLevel = logLevel;
            _configSource = configSource;

            // A level of None is stored by removing the file rather than writing one. DeleteAsync
            // applies the same client/server guard.
            if (logLevel == LogLevel.None)
            {
                await DeleteAsync(configSource);
                return;
            }

            try
            {
                // The expiry uses the round-trip "O" format, so the text keeps full precision and
                // its kind (UTC or local).
                string fileContent = string.Format("{0}|{1}|{2:O}", configSource == EnhancedLoggingConfigSource.Server ? "S" : "C", logLevel, expiry);

                using (Stream stream = await _fileOperations.CreateFileWriteStreamAsync(Filename))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(fileContent);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception exception)
            {
                Logger.Warning(this, exception.Message);
            }
        }

        public async Task DeleteAsync(EnhancedLoggingConfigSource configSource)
        {
            if (configSource == EnhancedLoggingConfigSource.Server && _configSource == EnhancedLoggingConfigSource.Client)
            {
                Logger.Info(this, "Client has enabled logging, ignoring server source delete");
                return;
            }

            // The in-memory state is cleared before the delete is attempted. If the delete fails,
            // the state still reads None while the file may remain.
            _configSource = EnhancedLoggingConfigSource.None;
            _logLevel = LogLevel.None;

            try
            {
                await _fileOperations.DeleteAsync(Filename);
            }
            catch (Exception exception)
            {
                Logger.Error(this, "Exception when deleting configured loglevel file {0}: {1}", Filename, exception);
            }
        }

        LogLevel GetDefaultLogLevel()
        {
            return LogLevel.None;
        }
    }
}
