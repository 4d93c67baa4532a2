/*
 * Shared base for loggers. Each level method checks the message level against the threshold fixed
 * at construction, formats the message through a LogFormatDelegate and hands the finished string
 * to the subclass's LogLine. Subclasses decide only where lines go and how GetContent returns
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Settings;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Utilities.Logging
{
    public abstract class LoggerBase : ILogger, IClientLogger
    {
        private readonly LogLevel _level;
        /// <summary>
        /// Chosen once at construction; the default formatter is used when no delegate, or null, is
        /// supplied.
        /// </summary>
        private readonly LogFormatDelegate _logFormat;

        protected LoggerBase(LogLevel level)
        {
            this._level = level;
            this._logFormat = this.DefaultLogFormatDelegate;
        }

        protected LoggerBase(LogLevel level, LogFormatDelegate logFormatDelegate)
        {
            this._level = level;
            this._logFormat = logFormatDelegate ?? this.DefaultLogFormatDelegate;
        }

        public LogLevel LogLevel
        {
            get { return this._level; }
        }

        public virtual void Close()
        {
        }
		
        public void Critical(object caller, string line, params object[] args)
        {
            this.LogIf(LogLevel.Critical, caller, line, args);
        }

        public void Debug(object caller, string line, params object[] args)
        {
            this.LogIf(LogLevel.Debug, caller, line, args);
        }

        public void Diagnostic(object caller, string line, params object[] args)
        {
            this.LogIf(LogLevel.Diagnostic, caller, line, args);
        }

        public void Error(object caller, string line, params object[] args)
        {
            this.LogIf(LogLevel.Error, caller, line, args);
        }

        public void Info(object caller, string line, params object[] args)
        {
            this.LogIf(LogLevel.Info, caller, line, args);
        }
		
        public void Warning(object caller, string line, params object[] args)
        {
            this.LogIf(LogLevel.Warning, caller, line, args);
        }

        /// <summary>
        /// Writes the exception's full ToString text as an Error line, with EXCEPTION as the caller
        /// name.
        /// </summary>
        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            this.Error("EXCEPTION", ex.ToString());
        }

        /// <summary>
        /// Maps onto Debug, using component as the caller name, so these calls are filtered at
        /// Debug level.
        /// </summary>
        public void WriteLog(string component, string message, params object[] args)
        {
            this.Debug(component, message, args);
        }

        /// <summary>
        /// Produces the ServerTime.UtcNow timestamp to four decimal places of a second, then the
        /// ServerTime offset in minutes, thread id, caller, upper-cased level and message,
        /// separated by pipes; an offset of 90 minutes prints as (90.0) and Warning prints as
        /// WARNING.
        /// </summary>
        private string DefaultLogFormatDelegate(LogLevel level, string callerName, string line, params object[] args)
        {
            var ctx = System.Environment.CurrentManagedThreadId.ToString(CultureInfo.InvariantCulture);
            if (args != null && args.Length > 0)
            {
                line = string.Format(CultureInfo.InvariantCulture, line, args);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.ffff} ({1:0.0})|{2}|{3}|{4}|{5}", ServerTime.UtcNow, ServerTime.Offset.TotalMinutes, ctx, callerName, level.ToString().ToUpperInvariant(), line);
        }

        /// <summary>
        /// A message passes only when its level compares less than or equal to the configured one,
        /// so the numeric order of LogLevel decides what gets through. Any exception from
        /// formatting or LogLine is caught here, and the debugger breaks if one is attached.
        /// </summary>
        private void LogIf(LogLevel level, object caller, string line, params object[] args)
        {
            if (level <= this._level)
            {
                try
                {
                    // A string caller is used directly as the name, and any other caller gives its
                    // runtime type's short name; a null caller throws inside the try, so that
                    // message is lost.
                    this.LogLine(this._logFormat(level, (caller is string) ? (string)caller : caller.GetType().Name, line, args));
                }
                catch (Exception)
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
            }
        }

        protected abstract void LogLine(string line);
		
        public abstract string GetContent(int maxLines);
        public abstract string GetContent();
    }
}
