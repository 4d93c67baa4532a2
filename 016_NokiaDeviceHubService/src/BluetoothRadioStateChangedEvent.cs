namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Bluetooth radio on/off state event
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    public delegate void BluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e);
}
