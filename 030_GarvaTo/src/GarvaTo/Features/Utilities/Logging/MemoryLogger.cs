/*
 * Logger that keeps every formatted line in an in-memory list, in arrival order, until Close
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GarvaTo.Features.Utilities.Logging
{
    public class MemoryLogger : LoggerBase
    {
        public MemoryLogger(LogLevel level) : base(level)
        {
            this.LogLines = new List<string>();
        }

        public MemoryLogger(LogLevel level, LogFormatDelegate logFormatDelegate) : base(level, logFormatDelegate)
        {
            this.LogLines = new List<string>();
        }

        protected List<string> LogLines { get; private set; }

        public override void Close()
        {
            this.LogLines.Clear();
        }

        public override string GetContent()
        {
            return this.GetContent(Int32.MaxValue);
        }

        public override string GetContent(int maxLines)
        {
            var stringBuilder = new StringBuilder();
            for (var i = Math.Max(0, this.LogLines.Count - maxLines); i < this.LogLines.Count; i++)
            {
                stringBuilder.AppendLine(this.LogLines[i]);
            }

            return stringBuilder.ToString();
        }

        protected override void LogLine(string line)
        {
            this.LogLines.Add(line);
        }
    }
}
