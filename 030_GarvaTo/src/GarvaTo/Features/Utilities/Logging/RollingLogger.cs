/*
 * Memory logger with a size cap: after each add, a list longer than maxLines loses its oldest
 * fifth of maxLines. With maxLines 100, the 101st line trims the list to 81.
 */
namespace GarvaTo.Features.Utilities.Logging
{
    public class RollingLogger : MemoryLogger
    {
        private readonly int _maxLines;
        private readonly object _lockObject;

        public RollingLogger(LogLevel level, int maxLines) : base(level)
        {
            this._maxLines = maxLines;
            this._lockObject = new object();
        }

        public RollingLogger(LogLevel level, LogFormatDelegate logFormatDelegate, int maxLines) : base(level, logFormatDelegate)
        {
            this._maxLines = maxLines;
            this._lockObject = new object();
        }

        protected override void LogLine(string line)
        {
            lock (this._lockObject)
            {
                base.LogLine(line);

                if (this.LogLines.Count > this._maxLines)
                {
                    // The cut is truncated to an integer, so a maxLines below 5 removes nothing
                    // and the list keeps growing.
                    this.LogLines.RemoveRange(0, (int)(this._maxLines * 0.2));
                }
            }
        }
    }
}
