namespace Nokia.DeviceHub.Views.Utils
{
  /// <summary>
  /// Enum StatusLine
  /// </summary>
  public enum StatusLine
  {
    /// <summary>
    /// The line one
    /// </summary>
    LineOne,

    /// <summary>
    /// The line two
    /// </summary>
    LineTwo
  }
}
