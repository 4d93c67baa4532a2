/*
 * Provides the four ILogger levels on top of one abstract LogLine sink that subclasses implement.
 * Each call is filtered against the level chosen at construction, then formatted as one
 * pipe-separated line. The line holds a UTC timestamp, the managed thread id, the caller, the
 * upper-cased level and the formatted message. Close does nothing unless a subclass overrides it.
 */
using System;
using System.Globalization;

namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    public abstract class LoggerBase : ILogger
    {
        private readonly LogLevel _level;

        protected abstract void LogLine(string message);

        protected LoggerBase(LogLevel level)
        {
            _level = level;
        }
        
        public void Error(object caller, string message, params object[] args)
        {
            LogIf(LogLevel.Error, caller, message, args);
        }

        public void Warning(object caller, string message, params object[] args)
        {
            LogIf(LogLevel.Warning, caller, message, args);
        }

        public void Info(object caller, string message, params object[] args)
        {
            LogIf(LogLevel.Info, caller, message, args);
        }

        public void Debug(object caller, string message, params object[] args)
        {
            LogIf(LogLevel.Debug, caller, message, args);
        }
        
        private void LogIf(LogLevel level, object caller, string message, params object[] args)
        {
            // A call is dropped when its level compares greater than the configured one, so the
            // configured level acts as a ceiling in the enum's ordering.
            if (level > _level)
                return;

            var threadId = global::System.Environment.CurrentManagedThreadId.ToString();

            // A string caller is written as is, while any other object is written as its type
            // name; the message and its arguments are formatted with the invariant culture.
            LogLine(string.Format(
                CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd HH:mm:ss.ffff}|{1}|{2}|{3}|{4}",
                DateTime.UtcNow,
                threadId,
                caller is string ? caller : caller.GetType().Name,
                level.ToString().ToUpperInvariant(),
                string.Format(CultureInfo.InvariantCulture, message, args)));
        }

        public virtual void Close()
        {
        }
    }
}
