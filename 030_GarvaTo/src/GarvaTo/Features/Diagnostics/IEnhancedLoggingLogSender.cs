/*
 * Sends logs through one asynchronous, parameterless call.
 */
using System.Threading.Tasks;

namespace GarvaTo.Features.Diagnostics
{
    public interface IEnhancedLoggingLogSender
    {
        Task SendLogsAsync();
    }
}
