/*
 * One asynchronous operation that sends logs.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features.Diagnostics
{
   public interface IEnhancedLoggingLogSender
   {
      Task SendLogsAsync();
   }
}
