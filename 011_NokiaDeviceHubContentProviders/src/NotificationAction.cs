/*
 * Holds a bool-returning delegate and a parameterless action, both null until assigned.
 */
using System;

namespace Nokia.DeviceHub.ContentProviders
{
    public class NotificationAction
    {
        public Func<bool> IsMessageNeeded { get; set; }

        public Action DoAction { get; set; }
    }
}
