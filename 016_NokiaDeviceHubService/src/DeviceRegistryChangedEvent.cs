namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Device registry changed event
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    public delegate void DeviceRegistryChangedEvent(object sender, DeviceRegistryChangedEventArgs e);
}
