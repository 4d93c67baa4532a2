namespace Nokia.Analytics
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Storage configuration values
  /// </summary>
  [DataContract]
  internal class JSONCCSStorage
  {
    /// <summary>
    /// Minimum amount of events that Analytics shall collect before sending a bundle.
    /// </summary>
    [DataMember( Name = "minBundleSize" )]
    public int MinimumBundleSize { get; set; }

    /// <summary>
    /// Time before storage operations become active.
    /// </summary>
    [DataMember( Name = "minSendingInterval" )]
    public int MinimumSendingInterval { get; set; }

    /// <summary>
    /// Maximum cache size that Analytics can store.
    /// </summary>
    [DataMember( Name = "maxCacheSize" )]
    public int MaximumCacheSize { get; set; }

    /// <summary>
    /// Creates a JSONCCSStorage object with default values.
    /// </summary>
    public JSONCCSStorage()
    {
      // The sentinel values -1 and 0 come from the service.
      this.MinimumBundleSize = -1; // Default value defined in ACS
      this.MinimumSendingInterval = 0; // Default value defined in ACS
      this.MaximumCacheSize = -1; // Default value defined in ACS
    }
  }
}
