/*
 * Reports storage failures as an AnalyticsException; the one-argument constructor supplies a null
 * inner exception.
 */
using System;
using Nokia.Analytics.Internal.Exceptions;

namespace Nokia.Analytics.Internal.Storage
{
	internal class AnalyticsStoreException : AnalyticsException
	{
		public AnalyticsStoreException(string message)
			: this(message, null)
		{
		}

		public AnalyticsStoreException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
