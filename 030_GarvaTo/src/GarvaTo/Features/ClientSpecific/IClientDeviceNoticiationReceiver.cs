/*
 * Declares an event for changes in device notification registration.
 */
using System;

namespace GarvaTo.Features.ClientSpecific
{
    public interface IClientDeviceNoticiationReceiver
    {
        event EventHandler<DeviceNotificationRegistrationEventArgs> DeviceRegistionChanged;
    }
}
