/*
 * Adapts an IClientLogger to the DebugLogger base. Log lines are forwarded with a fixed "MusicApi"
 * category, and exceptions go through unchanged with their extra info pairs.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Settings
{
    internal class ClientLoggerAdapter : DebugLogger
    {
        private readonly IClientLogger _logger;

        public ClientLoggerAdapter(IClientLogger clientLogger)
        {
            this._logger = clientLogger;
        }

        public override void WriteLog(string message, params object[] args)
        {
            // Every message gets the same category, and the format arguments are passed along as
            // given.
            _logger.WriteLog("MusicApi", message, args);
        }

        public override void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            _logger.WriteException(ex, otherInfoItems);
        }
    }
}
