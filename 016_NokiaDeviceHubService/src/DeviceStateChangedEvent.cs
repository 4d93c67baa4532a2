namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Device state changed event
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    public delegate void DeviceStateChangedEvent(object sender, DeviceStateChangedEventArgs e);
}
