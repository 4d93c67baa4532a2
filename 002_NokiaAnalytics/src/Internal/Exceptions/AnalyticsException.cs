/*
 * Internal base exception that the serialization exceptions derive from; both constructors pass
 * straight through to Exception.
 */
using System;
namespace Nokia.Analytics.Internal.Exceptions
{
	internal class AnalyticsException : Exception
	{
		public AnalyticsException(string message)
			: base(message)
		{
		}
		public AnalyticsException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
