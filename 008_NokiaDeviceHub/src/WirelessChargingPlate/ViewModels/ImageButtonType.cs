namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
  /// <summary>
  /// Enum ImageButtonType
  /// </summary>
  public enum ImageButtonType
  {
    /// <summary>
    /// The custom
    /// </summary>
    Custom,

    /// <summary>
    /// The default
    /// </summary>
    Default
  }
}
