/*
 * Sealed exception with only a parameterless constructor, carrying no message, data or inner
 * exception.
 */
using System;

namespace GarvaTo.Features
{
	public sealed class MultipleEventHookupException : Exception
	{
		public MultipleEventHookupException()
		{
		}
	}
}
