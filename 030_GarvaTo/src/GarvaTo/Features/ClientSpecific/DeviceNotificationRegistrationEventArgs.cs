/*
 * Event arguments carrying a registration id, given at construction and not settable from outside
 * the class.
 */
using System;

namespace GarvaTo.Features.ClientSpecific;

public class DeviceNotificationRegistrationEventArgs : EventArgs
{
    public DeviceNotificationRegistrationEventArgs(string registrationId)
    {
        RegistrationId = registrationId;
    }

    public string RegistrationId { get; private set; }
}
