using System.ComponentModel;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Diagnostics
{
    /// <summary>
    /// Configuration and provision of enhanced logging
    /// </summary>
    public interface IEnhancedLogging : INotifyPropertyChanged
    {
        /// <summary>
        /// Is VERBOSE log level enabled?
        /// </summary>
        bool IsEnhancedLoggingEnabled { get; }

        /// <summary>
        /// Configures the logging of a specific log level across all log sinks.
        /// </summary>
        Task SetConfiguredLogLevelAsync( LogLevel logLevel );
    }
}
