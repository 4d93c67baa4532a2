/*
 * Reports whether enhanced logging is enabled, raises property-change notifications, and sets the
 * configured log level asynchronously.
 */
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Diagnostics
{
   public interface IEnhancedLogging : System.ComponentModel.INotifyPropertyChanged
   {
      bool IsEnhancedLoggingEnabled { get; }
      Task SetConfiguredLogLevelAsync(LogLevel logLevel);
   }
}
