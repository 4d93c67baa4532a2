/*
 * Storage-specific analytics exception that only passes a message, and optionally an inner
 * exception, to AnalyticsException.
 */
using System;
using Nokia.InAppAnalytics.Internal.Exceptions;

namespace Nokia.InAppAnalytics.Internal.Storage
{
	class AnalyticsStoreException : AnalyticsException
	{
		public AnalyticsStoreException(string message) : base(message)
		{

		}

		public AnalyticsStoreException(string message,Exception inner) : base(message,inner)
		{

		}
	}
}
