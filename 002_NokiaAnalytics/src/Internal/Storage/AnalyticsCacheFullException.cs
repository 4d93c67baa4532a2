/*
 * Carries a message, and optionally an inner exception, to the AnalyticsException base, adding no
 * state or behavior of its own.
 */
using System;
using Nokia.Analytics.Internal.Exceptions;

namespace Nokia.Analytics.Internal.Storage
{
    internal class AnalyticsCacheFullException : AnalyticsException
    {
        public AnalyticsCacheFullException(string message) : base(message)
        {
        }

        public AnalyticsCacheFullException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
