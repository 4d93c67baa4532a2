/*
 * Logger that accepts every call and discards it: each write method is empty, Close does nothing,
 * and both GetContent overloads return null, so callers asking for log text must handle null.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.Utilities.Logging
{
    [CoverageExclude]
    public class DefaultLogger : ILogger, IClientLogger
    {
        /// <summary>
        /// Reports LogLevel.All even though every message is dropped.
        /// </summary>
        public LogLevel LogLevel
        {
            get { return LogLevel.All; }
        }		
        public void Close()
        {
        }

        public void Debug(object caller, string line, params object[] args)
        {
        }

        public void Error(object caller, string line, params object[] args)
        {
        }

        /// <summary>
        /// Returns null rather than an empty string; MultiLogger.GetContent leaves out children
        /// whose content is null.
        /// </summary>
        public string GetContent()
        {
            return null;
        }

        public string GetContent(int maxLines)
        {
            return null;
        }

        public void Diagnostic(object caller, string line, params object[] args)
        {
        }

        public void Critical(object caller, string line, params object[] args)
        {
        }

        public void Info(object caller, string line, params object[] args)
        {
        }

        public void Warning(object caller, string line, params object[] args)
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
