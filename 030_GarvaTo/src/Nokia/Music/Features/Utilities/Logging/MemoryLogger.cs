/*
 * Stores each log line in an in-memory list and returns the newest lines as newline-separated
 * text. LogLine appends to the list, GetContent reads its tail, and Close empties it. The list is
 * protected so a subclass can trim it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Nokia.Music.Features.Utilities.Logging
{
    public class MemoryLogger : LoggerBase
    {
        public MemoryLogger(LogLevel level)
            : base(level)
        {
            LogLines = new List<string>();
        }

        public MemoryLogger(LogLevel level, LogFormatDelegate logFormatDelegate)
            : base(level, logFormatDelegate)
        {
            LogLines = new List<string>();
        }

        protected List<string> LogLines { get; private set; }

        #region Implementation of LoggerBase

        /// <inheritdoc/>
        public override void Close()
        {
            LogLines.Clear();
        }

        /// <inheritdoc/>
        public override string GetContent()
        {
            return GetContent(Int32.MaxValue);
        }

        /// <inheritdoc/>
        public override string GetContent(int maxLines)
        {
            var sb = new StringBuilder();
            // Starts maxLines from the end, clamped at zero: with 10 lines and maxLines 3 the loop
            // reads indexes 7 to 9, and with maxLines above the count it reads every line.
            for (int index = Math.Max(0, LogLines.Count - maxLines); index < LogLines.Count; index++)
            {
                sb.AppendLine(LogLines[index]);
            }

            return sb.ToString();
        }

        /// <inheritdoc/>
        protected override void LogLine(string message)
        {
            LogLines.Add(message);
        }

        #endregion
    }
}
