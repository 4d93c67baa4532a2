/*
 * Carries no data; raising the event is the whole signal.
 */
namespace Nokia.DeviceHub.Service
{
    using System;

    public class DevicePropertiesChangedEventArgs : EventArgs
    {
    }
}
