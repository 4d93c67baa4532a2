using System;
using System.IO;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Diagnostics
{
    /// <summary>
    /// Gathers the app log, the player log or the tail of the agent log into the error store, then
    /// sends it all at once.
    /// </summary>
    public class EnhancedLoggingLogSender : IEnhancedLoggingLogSender
    {
        private const string AgentLogFilename = "agent.log";
        private readonly IFileOperations _fileOperations;
        private readonly IErrorLogStore _errorLogStore;
        private readonly IErrorLogProcessor _errorLogProcessor;
        private readonly IPlayerProcess _player;

        public EnhancedLoggingLogSender(IFileOperations fileOperations, IErrorLogStore errorLogStore, IErrorLogProcessor errorLogProcessor, IPlayerProcess player)
        {
            _fileOperations = fileOperations;
            _errorLogStore = errorLogStore;
            _errorLogProcessor = errorLogProcessor;
            _player = player;
        }

        public async Task SendLogsAsync()
        {
            await _errorLogStore.LogInfoAsync("Log content", ErrorCategory.LogContent, Logger.LoggerInstance.GetContent());
            string content = _player.GetLogContent();

            if (string.IsNullOrEmpty(content))
            {
                // Falls back to the agent file only when the player gives no log.
                if (await _fileOperations.ExistsAsync(AgentLogFilename))
                {
                    // In the debug client, the agent content stream is sent by our player in the logging instance of the player
                    // This file would not exist there, so don't try to send it
                    content = await ReadLinesFromEnd(AgentLogFilename, 100);
                }
            }

            if (!string.IsNullOrWhiteSpace(content))
            {
                await _errorLogStore.LogInfoAsync("Agent log content", ErrorCategory.LogContent, content);
                // Deletes the agent file even when the content came from the player, so the next
                // send does not resend old lines.
                await _fileOperations.DeleteAsync(AgentLogFilename);
            }

            await _errorLogProcessor.SendNow();
        }

        /// <summary>
        /// Walks back from the end of the file one step at a time. On reaching the requested count
        /// of newlines, it returns everything after the last one found.
        /// </summary>
        private async Task<string> ReadLinesFromEnd(string path, int numberOfLines)
        {
            // Find out how many bytes each char is occupying
            int charSize = System.Text.Encoding.UTF8.GetByteCount("\n");
            // The buffer is sized to System.Environment.NewLine; where that is "\r\n", each read takes
            // two bytes and is compared against both characters.
            byte[] charBuffer = System.Text.Encoding.UTF8.GetBytes(System.Environment.NewLine);

            using (var stream = await _fileOperations.ReadFileStreamAsync(path))
            {
                int lineCount = 0;
                // count how many characters we have in stream
                long numCharacter = stream.Length / charSize;

                // loop over characters, keeping track of "\n"
                for (long characterNumber = charSize; characterNumber < numCharacter; characterNumber += charSize)
                {
                    // A Seek of -1 reads the final byte, so a newline at the very end counts as
                    // one line.
                    stream.Seek(-characterNumber, SeekOrigin.End);
                    stream.Read(charBuffer, 0, charBuffer.Length);

                    if (System.Text.Encoding.UTF8.GetString(charBuffer, 0, charBuffer.Length) == System.Environment.NewLine)
                    {
                        lineCount++;

                        if (lineCount == numberOfLines)
                        {
                            // we have found the character index to start reading from
                            var bufferSize = stream.Length - stream.Position;
                            var buffer = new byte[bufferSize];
                            stream.Read(buffer, 0, (int)bufferSize);
                            return System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);

                        }
                    }
                }

                // we have not seen numberOfLines newlines after looping all characters - i.e. the file contains less than numberOfLines
                // so return the whole file
                stream.Seek(0, SeekOrigin.Begin);
                charBuffer = new byte[stream.Length];
                stream.Read(charBuffer, 0, charBuffer.Length);
                return System.Text.Encoding.UTF8.GetString(charBuffer, 0, charBuffer.Length);
            }
        }
    }
}
