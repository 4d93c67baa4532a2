/*
 * Caps the in-memory log at a line limit and drops the oldest lines once it is exceeded. The lock
 * serialises appending and trimming.
 */
using System;

namespace Nokia.Music.Features.Utilities.Logging
{
    public class RollingLogger : MemoryLogger
    {
        private readonly int _maxLines;
        private readonly object _lockObject = new object();

        public RollingLogger(LogLevel level, int maxLines)
            : base(level)
        {
            _maxLines = maxLines;
        }

        public RollingLogger(LogLevel level, LogFormatDelegate logFormatDelegate, int maxLines)
            : base(level, logFormatDelegate)
        {
            _maxLines = maxLines;
        }

        /// <inheritdoc/>
        protected override void LogLine(string message)
        {
            lock (_lockObject)
            {
                base.LogLine(message);
                if (LogLines.Count > _maxLines)
                {
                    // Trims in batches of a fifth of the limit. With maxLines 10, the 11th line
                    // removes 2 lines and leaves 9. With maxLines 3, 0.6 truncates to 0, so only 1
                    // line is removed.
                    LogLines.RemoveRange(0, Math.Min(LogLines.Count, Math.Max(LogLines.Count - _maxLines, (int)(_maxLines * 0.2))));
                }
            }
        }
    }
}
