using System;

namespace Nokia.Noa.Sdk.Communication
{
    /// <summary>A request failed because the service did not answer in time.</summary>
    internal class NetworkTimeoutException : Exception
    {
        internal NetworkTimeoutException()
        {
        }

        internal NetworkTimeoutException(string message)
            : base(message)
        {
        }
    }
}
