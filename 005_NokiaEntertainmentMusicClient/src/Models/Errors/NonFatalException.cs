/*
 * Defines an exception type whose only constructor takes a message string.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    internal class NonFatalException : Exception
    {
        public NonFatalException(string message)
            : base(message)
        {
        }
    }
}
