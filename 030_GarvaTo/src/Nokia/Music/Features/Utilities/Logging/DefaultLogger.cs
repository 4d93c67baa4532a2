/*
 * A logger that discards everything: every write method is empty, Close does nothing and both
 * GetContent overloads return null. It can therefore fill any ILogger or IClientLogger slot
 * without producing output.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Private.Settings;

namespace Nokia.Music.Features.Utilities.Logging
{
	[CoverageExclude]
	public class DefaultLogger : ILogger, IClientLogger
	{
		public LogLevel LogLevel
		{
			// Reports All, although no message is ever recorded.
			get { return LogLevel.All; }
		}

		public void Close()
		{
		}

		public void Debug(object caller, string message, params object[] args)
		{
		}

		public void Error(object caller, string message, params object[] args)
		{
		}

		public string GetContent()
		{
			return null;
		}

		public string GetContent(int maxLines)
		{
			return null;
		}

		public void Diagnostic(object caller, string message, params object[] args)
		{
		}

		public void Critical(object caller, string message, params object[] args)
		{
		}

		public void Info(object caller, string message, params object[] args)
		{
		}

		public void Warning(object caller, string message, params object[] args)
		{
		}

		public void WriteLog(string component, string message, params object[] args)
		{
		}

		public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
		{
		}
	}
}
