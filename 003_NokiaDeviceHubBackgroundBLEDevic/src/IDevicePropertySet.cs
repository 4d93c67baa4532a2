namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// A device's stored properties, looked up by key. A key that is not stored gives a property with an empty value.
    /// </summary>
    public interface IDevicePropertySet
    {
        IDeviceProperty GetProperty(string key);
    }
}
