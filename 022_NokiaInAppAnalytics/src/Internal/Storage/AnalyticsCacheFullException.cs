using System;
using Nokia.InAppAnalytics.Internal.Exceptions;

namespace Nokia.InAppAnalytics.Internal.Storage
{
    /// <summary>
    ///     Exception that get thrown when internal analytics cache is full and can not store more data.
    /// </summary>
    class AnalyticsCacheFullException : AnalyticsException
    {
        #region Constructor
        public AnalyticsCacheFullException(string message) : base(message)
        {
        }
        /// <summary>
        /// Keeps the underlying cause as the inner exception.
        /// </summary>
        public AnalyticsCacheFullException(string message, Exception inner)
            : base(message, inner)
        {
        }
        #endregion //Constructor
    }
}
