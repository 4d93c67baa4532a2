using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace GarvaTo.Features.Diagnostics
{
    /// <summary>
    /// Handles the gathering and recording of client logs to the the error log store. 
    /// </summary>
    public class EnhancedLoggingLogSender : IEnhancedLoggingLogSender
    {
        const string AgentLogFilename = "agent.log";

        readonly IFileOperations _fileOperations;
        readonly IErrorLogStore _errorLogStore;
        readonly IErrorLogProcessor _errorLogProcessor;
        readonly IPlayerProcess _player;

        public EnhancedLoggingLogSender(IFileOperations fileOperations, IErrorLogStore errorLogStore, IErrorLogProcessor errorLogProcessor, IPlayerProcess player)
        {
            _fileOperations = fileOperations;
            _errorLogStore = errorLogStore;
            _errorLogProcessor = errorLogProcessor;
            _player = player;
        }

        public async Task SendLogsAsync()
        {
            // No need to know the handler/key/value information for this ClientLogItem as it will be in the text of the log
            await _errorLogStore.LogInfoAsync("Log content", ErrorCategory.LogContent, Logger.LoggerInstance.GetContent());

            string agentLogContent = _player.GetLogContent();
            // The agent log file is read only when the player returns no content itself; it is
            // capped at the last 100 lines.
            if (string.IsNullOrEmpty(agentLogContent) && await _fileOperations.ExistsAsync(AgentLogFilename))
            {
                agentLogContent = await ReadLinesFromEnd(AgentLogFilename, 100);
            }

            if (!string.IsNullOrWhiteSpace(agentLogContent))
            {
                await _errorLogStore.LogInfoAsync("Agent log content", ErrorCategory.LogContent, agentLogContent);
                // The file is deleted once its content is queued, so the same lines are not sent
                // twice.
                await _fileOperations.DeleteAsync(AgentLogFilename);
            }

            // Forces an upload at once rather than waiting for the processor's network poll.
            await _errorLogProcessor.SendNow();
        }

        async Task<string> ReadLinesFromEnd(string path, int numberOfLines)
        {
            // Steps back one byte at a time; this assumes single-byte characters near the
            // newlines.
            int sizeOfChar = Encoding.UTF8.GetByteCount("\n");
            byte[] buffer = Encoding.UTF8.GetBytes(System.Environment.NewLine);

            using (Stream logStream = await _fileOperations.ReadFileStreamAsync(path))
            {
                int lines = 0;
                long charCount = logStream.Length/sizeOfChar;

                // Skip the last line char as it would be a 0 length line
                for (long charsFromEnd = sizeOfChar; charsFromEnd < charCount; charsFromEnd = charsFromEnd += sizeOfChar)
                {
                    logStream.Seek(-charsFromEnd, SeekOrigin.End);
                    logStream.Read(buffer, 0, buffer.Length);
                    // The buffer is NewLine-sized, for example two bytes for "\r\n", so only that
                    // full sequence counts as a line end.
                    if (Encoding.UTF8.GetString(buffer, 0, buffer.Length) == System.Environment.NewLine)
                    {
                        // currently we are at the end of a line
                        lines++;
                        if (lines == numberOfLines)
                        {
                            // Reads from just after the matched newline to the end, which gives
                            // the last numberOfLines lines.
                            byte[] result = new byte[logStream.Length - logStream.Position];

                            logStream.Read(result, 0, result.Length);

                            return Encoding.UTF8.GetString(result, 0, result.Length);
                        }
                    }
                }

                // We have reached the beginning of the log, empty or less than the lines requested, return all
                logStream.Seek(0, SeekOrigin.Begin);
                // When fewer lines are found, the whole file is returned.
                buffer = new byte[logStream.Length];
                logStream.Read(buffer, 0, buffer.Length);

                return Encoding.UTF8.GetString(buffer, 0, buffer.Length);
            }
        }
    }
}
