using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Networking.NetworkOperators;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.Devices.Sms;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Windows.System.Profile.SystemManufacturers;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal interface IDeviceIdentifier : IDevice, IInitialisable
    {
        string Imei { get; }
        bool IsNokiaDevice { get; }
        string FriendlyDeviceName { get; }
        string Manufacturer { get; }
        string Model { get; }
        string DeviceId { get; }
        string SerialNumber { get; }
    }
}
