using System;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Diagnostics
{
    /// <summary>
    /// Records where a saved log level came from.
    /// </summary>
    public enum EnhancedLoggingConfigSource
    {
        /// <summary>
        /// Zero, so it is the default value of this enum.
        /// </summary>
        None = 0,     // No log level configured
        Client = 1,
        Server = 2,
    }

    /// <summary>
    /// Capturing configuration for the enhanced (i.e. VERBOSE) log level
    /// </summary>
    public interface IEnhancedLoggingConfiguration
    {
        /// <summary>
        /// The configured log level resulting from client or server setting
        /// </summary>
        LogLevel LogLevel { get; }

        /// <summary>
        /// Reads back the saved log level.
        /// </summary>
        Task<LogLevel> LoadSavedLogLevelAsync();

        /// <summary>
        /// Associate a logging level with some configuration information.
        /// </summary>
        Task SaveLogLevelAsync( EnhancedLoggingConfigSource configSource, LogLevel logLevel, DateTime expiry );

        /// <summary>
        /// Remove existing log level configuration of this client type
        /// </summary>
        Task DeleteAsync( EnhancedLoggingConfigSource configSource );
    }
}
