/*
 * Formats one log line from a level, a caller name, a message and arguments.
 */
namespace GarvaTo.Features.Utilities.Logging
{
    [CoverageExclude]
    public delegate string LogFormatDelegate(LogLevel level, string callerName, string message, params object[] args);
}
