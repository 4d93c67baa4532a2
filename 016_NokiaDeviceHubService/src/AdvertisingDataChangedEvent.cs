namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Advertising data changed event
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    public delegate void AdvertisingDataChangedEvent(object sender, AdvertisingDataChangedEventArgs e);
}
