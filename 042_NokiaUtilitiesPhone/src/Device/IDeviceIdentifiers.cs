namespace Nokia.Utilities.Phone.Device
{
    /// <summary>
    ///     Compositiion of device information about vendor, firmware version, etc.
    /// </summary>
    public interface IDeviceIdentifiers
    {
        #region Properties

        /// <summary>
        ///     Gets the firmware version the device is current running.
        /// </summary>
        string FirmwareVersion { get; }

        /// <summary>
        ///     Gets the hardware version of the device.
        /// </summary>
        string HardwareVersion { get; }

        /// <summary>
        ///     Gets the IMEI of the device.
        /// </summary>
        string Imei { get; }

        /// <summary>
        ///     Gets the IMSI of the device.
        /// </summary>
        string Imsi { get; }

        /// <summary>
        ///     Gets the device manufacturer.
        /// </summary>
        string Manufacturer { get; }

        /// <summary>
        ///     Gets the Mobile Country Code (MCC) from IMSI.
        /// </summary>
        string Mcc { get; }

        /// <summary>
        ///     Gets the Mobile Network Code (MNC) of the device.
        /// </summary>
        /// <value>Mobile Network Code</value>
        string Mnc { get; }

        /// <summary>
        ///     Gets the device model.
        /// </summary>
        string Model { get; }

        /// <summary>
        ///     Gets the Mobile Subscriber Identification Number (MSIN) from IMSI.
        /// </summary>
        string Msin { get; }

        /// <summary>
        ///     Gets the Mobile Country Code (MCC) of the device.
        /// </summary>
        string NetworkMcc { get; }

        /// <summary>
        ///     Gets the Mobile Network Code (MNC) The two- or three-digit code provides information about the mobile network.
        /// </summary>
        string NetworkMnc { get; }

        #endregion

        #region Methods

        /// <summary>
        ///     Refresh identifier values from the registry.
        /// </summary>
        void Refresh(bool force = false);

        #endregion
    }
}
