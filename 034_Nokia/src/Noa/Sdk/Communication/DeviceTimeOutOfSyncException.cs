using System;

namespace Nokia.Noa.Sdk.Communication
{
    /// <summary>A request failed because the phone's clock differs too much from the service's (secure connection refused).</summary>
    internal class DeviceTimeOutOfSyncException : Exception
    {
        internal DeviceTimeOutOfSyncException()
        {
        }

        internal DeviceTimeOutOfSyncException(string message)
            : base(message)
        {
        }
    }
}
