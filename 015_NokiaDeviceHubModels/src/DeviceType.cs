namespace Nokia.DeviceHub.Models
{
    /// <summary>
    /// The order matters: Device.Combine treats a lower value as more specific, and Generic, the
    /// last value, as the least specific.
    /// </summary>
    public enum DeviceType
    {
        Xbox = 0,
        PlayStation3,
        WindowsTablet,
        SmartPhone,
        FeaturePhone,
        Tablet,
        Printer,
        Laptop,
        Desktop,
        Computer,
        Keyboard,
        Speaker,
        Microphone,
        GamePadJoystick,
        DigitalCamera,
        Headphone,
        Headset,
        HeartRateMonitor,
        HomeAutomation,
        Car,
        SetTopBox,
        TVDisplay,
        MediaServer,
        Toy,
        ProximityTag,
        WristBand,
        Gauge,
        Helmet,
        Generic
    }
}
