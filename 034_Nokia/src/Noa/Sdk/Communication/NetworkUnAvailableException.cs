using System;

namespace Nokia.Noa.Sdk.Communication
{
    /// <summary>A request failed because the phone has no network connection, or the request was cancelled before an answer came.</summary>
    internal class NetworkUnAvailableException : Exception
    {
        internal NetworkUnAvailableException()
        {
        }

        internal NetworkUnAvailableException(string message)
            : base(message)
        {
        }
    }
}
