/*
 * Clock abstraction exposing the current local and UTC time.
 */
using System;

namespace Nokia.DeviceHub.Models
{
    public interface IDateTime
    {
        DateTime Now { get; }
        DateTime UtcNow { get; }
    }
}
