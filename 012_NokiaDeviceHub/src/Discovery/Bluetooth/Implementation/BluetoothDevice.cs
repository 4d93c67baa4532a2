namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    using System.Collections.Generic;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Bluetooth Device which consists of all the properties about the BluetoothStack device
    /// </summary>
    public class BluetoothDevice
    {
        /// <summary>
        /// Constructor the device object
        /// </summary>
        /// <param name="macAddress">mac address of the device</param>
        /// <param name="classOfDevice">class of device for the device</param>
        public BluetoothDevice(string macAddress, ClassOfDeviceType classOfDevice)
            : this()
        {
            // The parameterless constructor runs first, so Type, DeviceProperties and the zero
            // ClassOfDevice are set before these assignments overwrite ClassOfDevice.
            this.ClassOfDevice = classOfDevice;
            this.MacAddress = macAddress;
            // This trace runs after both assignments, so it shows the passed class of device
            // rather than the zero one.
            Tracer.Trace("Discovery: BluetoothDevice: " + macAddress + " COD: Major : " + this.ClassOfDevice.DeviceMajor + " Minor: " + this.ClassOfDevice.DeviceMinor + " Service: " + this.ClassOfDevice.ServiceMajor);
        }

        /// <summary>
        /// Default device constructor
        /// </summary>
        public BluetoothDevice()
        {
            this.Type = CapabilityType.Bluetooth;
            // This zero value is a placeholder so that ClassOfDevice is set for devices built
            // without one. ClassOfDeviceNumber is separate and is never derived from it.
            this.ClassOfDevice = new ClassOfDeviceType(0, 0, 0);
            // The dictionary starts empty, not null, but the public setter can replace it.
            this.DeviceProperties = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the endpointreference for the BT Device
        /// </summary>
        public string EndpointReference
        {
            get
            {
                // This returns MacAddress unconverted, so it has no format of its own and changes
                // whenever MacAddress is set.
                return this.MacAddress;
            }
        }

        /// <summary>
        /// Gets or sets the Mac address of the BT device
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the device type of the BT device
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// Gets or sets DisplayName of device
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the class of device type for the device
        /// </summary>
        public ClassOfDeviceType ClassOfDevice { get; set; }

        /// <summary>
        /// Gets or sets the class of device for the device
        /// </summary>
        public int ClassOfDeviceNumber { get; set; }

        /// <summary>
        /// Gets or sets the Device properties for the BT device
        /// </summary>
        public IDictionary<string, string> DeviceProperties { get; set; }

        /// <summary>
        /// Gets or sets the accessory device type
        /// </summary>
        public string AccessoryDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the status of the device
        /// </summary>
        public AvailabilityStatusType Status { get; set; }

        /// <summary>
        /// Gets or sets the capability of the device
        /// </summary>
        public CapabilityType Type { get; set; }

        /// <summary>
        /// Gets or sets the backing object
        /// </summary> 
        public IDeviceBackingObject BackingObject { get; set; }
    }
}
