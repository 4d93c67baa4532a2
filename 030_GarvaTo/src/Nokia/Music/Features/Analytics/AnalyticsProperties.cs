/*
 * Holds an analytics session id, replaced on demand by a new random GUID written as 32 hex digits
 * without hyphens.
 */
using System;

namespace Nokia.Music.Features.Analytics
{
    public sealed class AnalyticsProperties : IAnalyticsProperties
    {
        public string SessionId { get; set; }

        public void GenerateNewSessionId()
        {
            SessionId = Guid.NewGuid().ToString("N");
        }
    }
}
