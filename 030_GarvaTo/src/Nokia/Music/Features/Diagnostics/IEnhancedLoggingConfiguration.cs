/*
 * Saves an enhanced log level with an expiry for each configuration source, loads the saved level
 * asynchronously, and deletes entries per source. The enum below names the sources: none, client
 * or server.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Diagnostics
{
    public interface IEnhancedLoggingConfiguration
    {
        LogLevel LogLevel { get; }
        Task<LogLevel> LoadSavedLogLevelAsync();
        Task SaveLogLevelAsync(EnhancedLoggingConfigSource configSource, LogLevel logLevel, DateTime expiry);
        Task DeleteAsync(EnhancedLoggingConfigSource configSource);
    }

    public enum EnhancedLoggingConfigSource
    {
        None,
        Client,
        Server
    }
}
