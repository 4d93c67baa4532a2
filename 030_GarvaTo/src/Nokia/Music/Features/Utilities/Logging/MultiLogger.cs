/*
 * Forwards every logging call to each wrapped logger in the order they were passed, and joins
 * their contents into one report with a header per logger. The logger array is the only state, and
 * no locking is done here. Level filtering is left to each wrapped logger, since this class itself
 * reports LogLevel.All.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Music.Private.Settings;

namespace Nokia.Music.Features.Utilities.Logging
{
    public class MultiLogger : ILogger, IClientLogger
    {
        private readonly ILogger[] _loggers;

        public MultiLogger(params ILogger[] loggers)
        {
            _loggers = loggers;
        }

        /// <inheritdoc/>
        public LogLevel LogLevel
        {
            // Fixed at All, whatever the levels of the wrapped loggers are.
            get { return LogLevel.All; }
        }

        #region Implementation of ILogger

        public void Close()
        {
            // There is no exception handling here or in the other forwarding methods, so if one
            // logger throws, the loggers after it in the array are not called.
            foreach (ILogger logger in _loggers)
            {
                logger.Close();
            }
        }

        /// <inheritdoc/>
        public void Debug(object caller, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Debug(caller, message, args);
            }
        }

        /// <inheritdoc/>
        public void Error(object caller, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Error(caller, message, args);
            }
        }

        /// <inheritdoc/>
        public string GetContent()
        {
            // Int32.MaxValue asks each wrapped logger for all of its lines.
            return GetContent(Int32.MaxValue);
        }

        /// <inheritdoc/>
        public string GetContent(int maxLines)
        {
            var sb = new StringBuilder();
            foreach (ILogger logger in _loggers)
            {
                // maxLines applies to each logger separately, so two loggers asked for 50 lines
                // can return up to 100 lines in total.
                string content = logger.GetContent(maxLines);
                // A logger whose content is empty or only whitespace gets no header, so if every
                // logger is empty the result is an empty string.
                if (String.IsNullOrWhiteSpace(content))
                {
                    continue;
                }

                // The header uses the runtime type name and the level, so a RollingLogger at level
                // All gives "RollingLogger (All) content ###...". The two AppendLine calls end
                // that line and add a blank line before the content.
                sb.AppendFormat("{0} ({1}) content ####################################", logger.GetType().Name,
                                                                                           logger.LogLevel);
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine(content);
            }

            return sb.ToString();
        }

        /// <inheritdoc/>
        public void Info(object caller, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Info(caller, message, args);
            }
        }

        /// <inheritdoc/>
        public void Warning(object caller, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Warning(caller, message, args);
            }
        }

        /// <inheritdoc/>
        public void WriteLog(string component, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.WriteLog(component, message, args);
            }
        }

        /// <inheritdoc/>
        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.WriteException(ex, otherInfoItems);
            }
        }

        /// <inheritdoc/>
        public void Diagnostic(object caller, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Diagnostic(caller, message, args);
            }
        }

        /// <inheritdoc/>
        public void Critical(object caller, string message, params object[] args)
        {
            foreach (ILogger logger in _loggers)
            {
                logger.Critical(caller, message, args);
            }
        }

        #endregion
    }
}
