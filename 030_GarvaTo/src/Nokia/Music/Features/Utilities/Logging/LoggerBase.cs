/*
 * Shared front end for loggers. Each level method checks its level against the one fixed at
 * construction, builds the line through a format delegate and hands the string to the subclass's
 * LogLine. Subclasses supply only LogLine and the two GetContent reads. WriteLog feeds into Debug
 * and WriteException into Error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Nokia.Music.Features.Utilities.Timers;
using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
using Nokia.Music.Private.Settings;

namespace Nokia.Music.Features.Utilities.Logging
{
	public abstract class LoggerBase : ILogger, IClientLogger
	{
		private readonly LogLevel _level;
		private readonly LogFormatDelegate _logFormat;

		protected LoggerBase(LogLevel level)
		{
			_level = level;
			_logFormat = DefaultLogFormatDelegate;
		}

		protected LoggerBase(LogLevel level, LogFormatDelegate logFormatDelegate)
		{
			_level = level;
			// A null delegate falls back to the default format, so _logFormat is never null.
			_logFormat = logFormatDelegate ?? DefaultLogFormatDelegate;
		}

		public LogLevel LogLevel
		{
			get { return _level; }
		}

		public virtual void Close()
		{
		}

		public void Critical(object caller, string message, params object[] args)
		{
			LogIf(LogLevel.Critical, caller, message, args);
		}

		public void Debug(object caller, string message, params object[] args)
		{
			LogIf(LogLevel.Debug, caller, message, args);
		}

		public void Diagnostic(object caller, string message, params object[] args)
		{
			LogIf(LogLevel.Diagnostic, caller, message, args);
		}

		public void Error(object caller, string message, params object[] args)
		{
			LogIf(LogLevel.Error, caller, message, args);
		}

		public void Info(object caller, string message, params object[] args)
		{
			LogIf(LogLevel.Info, caller, message, args);
		}

		public void Warning(object caller, string message, params object[] args)
		{
			LogIf(LogLevel.Warning, caller, message, args);
		}

		public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
		{
			// Only the exception text is logged, under the caller name EXCEPTION; otherInfoItems
			// is not used.
			Error("EXCEPTION", ex.ToString());
		}

		public void WriteLog(string component, string message, params object[] args)
		{
			Debug(component, message, args);
		}

		public abstract string GetContent(int maxLines);

		public abstract string GetContent();

		protected abstract void LogLine(string message);

		private string DefaultLogFormatDelegate(LogLevel level, string callerName, string message, params object[] args)
		{
			string threadId = System.Environment.CurrentManagedThreadId.ToString();

			// Formatting runs only when arguments are given, so braces in a plain message are not
			// read as placeholders. For example, "Loaded {0}" with 3 becomes "Loaded 3".
			if (args != null && args.Length > 0)
			{
				message = string.Format(CultureInfo.InvariantCulture, message, args);
			}

			// Fields, separated by '|': server UTC time with four fractional digits, then the
			// server offset in minutes to one decimal, the thread id, the caller, the upper-case
			// level and the message.
			return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.ffff} ({1:0.0})|{2}|{3}|{4}|{5}", ServerTime.UtcNow, ServerTime.Offset.TotalMinutes, threadId, callerName, level.ToString().ToUpperInvariant(), message);
		}

		private void LogIf(LogLevel level, object caller, string message, params object[] args)
		{
			// A message passes when its level compares at or below the configured one, so the
			// order of the LogLevel enum decides which levels get through.
			if (level <= _level)
			{
				// Any failure in formatting or writing, such as a null caller or a bad format
				// string, is swallowed so logging never throws. With a debugger attached, it
				// breaks into the debugger instead.
				try
				{
					// A string caller is used as the name directly; any other caller gives its
					// runtime type name.
					LogLine(_logFormat(level, caller is string ? (string)caller : caller.GetType().Name, message, args));
				}
				catch (Exception)
				{
					if (System.Diagnostics.Debugger.IsAttached)
					{
						System.Diagnostics.Debugger.Break();
					}
				}
			}
		}
	}
}
