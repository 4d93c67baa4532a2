namespace Nokia.DeviceHub.Service.Implementation
{
    /// <summary>
    /// The enum defining device properties.
    /// </summary>
    public enum DevicePropertyType
    {
        /// <summary>
        /// some unknown property type
        /// </summary>
        Unknown,
        /// <summary>
        /// Specifies the deviceType
        /// </summary>
        DeviceType,
        /// <summary>
        /// specifies device name property
        /// </summary>
        DeviceName,
        /// <summary>
        /// specifies Bluetooth name property
        /// </summary>
        BlueToothName,
        /// <summary>
        /// specifies device is protocol connected or not
        /// </summary>
        IsProtocolConnected,
        /// <summary>
        /// specifies device battery level
        /// </summary>
        BatteryLevel,
        /// <summary>
        /// specifies device talk time in hours
        /// </summary>
        TalkTime,
        /// <summary>
        /// specifies device playback time in hours
        /// </summary>
        PlayBackTime,
        /// <summary>
        /// specifies device last found at property which contains last coordinates
        /// </summary>
        LastFoundAt,       
        /// <summary>
        /// specifies device last disconnected at property returns time in string format
        /// </summary>
        LastDisconntedAt,
        /// <summary>
        /// specifies redial status of device
        /// </summary>
        RedialStatus,
        /// <summary>
        /// spcifies Voice prompt status of device
        /// </summary>
        VoicePromptStatus,
        /// <summary>
        /// specifies voice user interface device property
        /// </summary>
        VoiceUIStatus,
        /// <summary>
        /// specifies proprty of device which intelligently switches off the device
        /// </summary>
        PowerOffDevice,
        /// <summary>
        /// specifies the color of device
        /// </summary>
        ProductColor,
        /// <summary>
        /// specifies the voice language
        /// </summary>
        VoiceLanguage,
        /// <summary>
        /// Specifies connection of multiple devices simultaneously
        /// </summary>
        MultiConnection,
        /// <summary>
        /// specifies charging status of the device
        /// </summary>
        ChargingStatus,
        /// <summary>
        /// specifies if the device s factory settings has to be resetted
        /// </summary>
        ResetFactorySetting,
        /// <summary>
        /// specifies if the device is from Nokia.
        /// </summary>
        IsNokia,
        /// <summary>
        /// specifies if device is connected to device hub.
        /// </summary>
        IsConnected,
        /// <summary>
        /// Class of Device, specifies the kind of device
        /// </summary>
        ClassOfDevice,
        /// <summary>
        /// Indicates the device connection status
        /// </summary>
        ConnectionStatus,
        /// <summary>
        /// Nick name for the device
        /// </summary>
        NickName,
        /// <summary>
        /// Returns the GUID for the device
        /// </summary>
        Guid,
        /// <summary>
        /// specifies for the device type with prerequisite whether its GOODDEVICE from Nokia
        /// </summary>
        Type,
        /// <summary>
        /// specifies if the device doesnt require pin for devices.
        /// </summary>
        NoPin,
        LastSeenLocationSource,
        DEVICE_NICKNAME,
        ProfilesList,
        DEVICE_TYPE,
        DEVICE_GUID_KEY
    }
}
