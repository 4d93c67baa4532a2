/*
 * Logger that keeps no readable output: both content getters return null, and each line given to
 * LogLine is only tested against an optional shared regex.
 */
using System.Text.RegularExpressions;

namespace GarvaTo.Features.Utilities.Logging
{
    [CoverageExcludeAttribute]
    public class DebugLogger : LoggerBase
    {
        /// <summary>
        /// Static, so every DebugLogger instance shares one pattern; when it is null, LogLine does
        /// nothing.
        /// </summary>
        static Regex _debugRegex;

        public DebugLogger(LogLevel level)
            : base(level)
        {
        }   

        public DebugLogger(LogLevel level, LogFormatDelegate logFormatDelegate)
            : base(level,logFormatDelegate)
        {
        }

        public override string GetContent()
        {
            // Callers get null, not an empty string.
            return null;
        }

        public override string GetContent(int maxLines)
        {
            // maxLines is ignored.
            return null;
        }

        protected override void LogLine(string line)
        {
            if (_debugRegex != null)
            {
                bool isMatch = _debugRegex.IsMatch(line);
            }
        }
    }
}
