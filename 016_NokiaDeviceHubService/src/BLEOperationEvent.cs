namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// BLE operation event
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    public delegate void BLEOperationEvent(object sender, BLEOperationEventArgs e);
}
