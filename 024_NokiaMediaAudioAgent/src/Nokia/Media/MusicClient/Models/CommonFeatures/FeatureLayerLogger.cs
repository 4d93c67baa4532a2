using System;
using System.Collections.Generic;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    /// <summary>
    /// The feature layer's logger: its trace lines go to the app's log (Nokia.Utilities.Logging), its API logs and
    /// exceptions to the app's client logger (FeatureLogger).
    /// </summary>
    public sealed class FeatureLayerLogger : ILogger
    {
        private readonly FeatureLogger _clientLogger;

        public FeatureLayerLogger(FeatureLogger clientLogger)
        {
            _clientLogger = clientLogger;
        }

        public LogLevel LogLevel
        {
            get { return LogLevel.Debug; }
        }

        public void WriteLog(string component, string message, params object[] args)
        {
            _clientLogger.WriteLog(component, message, args);
        }

        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            _clientLogger.WriteException(ex, otherInfoItems);
        }

        public void Close()
        {
            Nokia.Utilities.Logging.Logger.Close();
        }

        public void Diagnostic(object caller, string message, params object[] args)
        {
            Nokia.Utilities.Logging.Logger.Debug(caller, message, args);
        }

        public void Debug(object caller, string message, params object[] args)
        {
            Nokia.Utilities.Logging.Logger.Debug(caller, message, args);
        }

        public void Info(object caller, string message, params object[] args)
        {
            Nokia.Utilities.Logging.Logger.Info(caller, message, args);
        }

        public void Critical(object caller, string message, params object[] args)
        {
            Nokia.Utilities.Logging.Logger.Error(caller, message, args);
        }

        public void Warning(object caller, string message, params object[] args)
        {
            Nokia.Utilities.Logging.Logger.Warning(caller, message, args);
        }

        public void Error(object caller, string message, params object[] args)
        {
            Nokia.Utilities.Logging.Logger.Error(caller, message, args);
        }

        public string GetContent(int maxLines)
        {
            return Nokia.Utilities.Logging.Logger.LoggerInstance.GetContent(maxLines);
        }

        public string GetContent()
        {
            return Nokia.Utilities.Logging.Logger.LoggerInstance.GetContent();
        }
    }
}
