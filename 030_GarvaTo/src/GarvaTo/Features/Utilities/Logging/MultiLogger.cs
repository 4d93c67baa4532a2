/*
 * Fans each logging call out to a fixed set of loggers, calling them in constructor order with the
 * same arguments. Level filtering is left to each child, since this class reports LogLevel.All and
 * forwards everything. GetContent gathers each child's recent lines into one text, with a header
 * for each child.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.Utilities.Logging
{
    public class MultiLogger : ILogger, IClientLogger
    {
        /// <summary>
        /// Holds the params array itself, not a copy; constructing with no loggers gives an empty
        /// array, and every call then does nothing.
        /// </summary>
        private readonly ILogger[] _loggers;

        public MultiLogger(params ILogger[] loggers)
        {
            this._loggers = loggers;
        }

        public LogLevel LogLevel
        {
            get { return LogLevel.All; }
        }

        public void Close()
        {
            // Here and in each forwarding method the loggers are called in turn with no catch, so
            // an exception from one skips all the loggers after it.
            foreach (var logger in this._loggers)
            {
                logger.Close();
            }
        }

        public void Debug(object caller, string line, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.Debug(caller, line, args);
            }
        }

        public void Error(object caller, string line, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.Error(caller, line, args);
            }
        }

        public string GetContent()
        {
            return this.GetContent(Int32.MaxValue);
        }

        /// <summary>
        /// Each child gets the same maxLines limit, so with three children and maxLines 50 the
        /// result can hold up to 150 log lines plus the headers.
        /// </summary>
        public string GetContent(int maxLines)
        {
            var stringBuilder = new StringBuilder();

            foreach (var logger in this._loggers)
            {
                var content = logger.GetContent(maxLines);
                // A child whose content is null, empty or only whitespace, such as DefaultLogger,
                // gets no section at all.
                if (!string.IsNullOrWhiteSpace(content))
                {
                    // The header names the child's runtime type and its own LogLevel; the two
                    // AppendLine calls end the header line and add a blank line before the
                    // content.
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0} ({1}) content ####################################", logger.GetType().Name, logger.LogLevel);
                    stringBuilder.AppendLine();
                    stringBuilder.AppendLine();
                    stringBuilder.AppendLine(content);
                }
            }

            return stringBuilder.ToString();
        }

        public void Info(object caller, string line, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.Info(caller, line, args);
            }
        }

        public void Warning(object caller, string line, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.Warning(caller, line, args);
            }
        }

        public void WriteLog(string component, string message, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.WriteLog(component, message, args);
            }
        }

        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            foreach (var logger in this._loggers)
            {
                logger.WriteException(ex, otherInfoItems);
            }
        }

        public void Diagnostic(object caller, string line, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.Diagnostic(caller, line, args);
            }
        }

        public void Critical(object caller, string line, params object[] args)
        {
            foreach (var logger in this._loggers)
            {
                logger.Critical(caller, line, args);
            }
        }
    }
}
