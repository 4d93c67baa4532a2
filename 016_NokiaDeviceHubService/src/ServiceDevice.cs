/*
 * Mutable record of one device as the service reports it, filled through property setters.
 * PairingHelper creates these with an address, name and class of device to track devices that are
 * being paired.
 */
namespace Nokia.DeviceHub.Service
{
    using Implementation;
    using Nokia.DeviceHub.Models;
    using Nokia_DeviceHub_AppRpcServer;
    using System.Collections.Generic;

    public class ServiceDevice
    {
        public ServiceDevice()
        {
            // ServiceReportedState starts as UNKNOWN until the service reports a state, and
            // Properties stays null until it is assigned.
            this.ServiceReportedState = DEVICE_STATE.UNKNOWN;
        }
        public ServiceType Type { get; set; }

        public string Name { get; set; }

        public string BluetoothAddress { get; set; }

        public int ClassOfDevice { get; set; }

        public string PinCode { get; set; }

        public DEVICE_STATE ServiceReportedState { get; set; }

        public Dictionary<DevicePropertyType, string> Properties { get; set; }

        public int SignalStrength { get; set; }

        public uint DataLength { get; set; }

        public byte[] Data { get; set; }
    }
}
