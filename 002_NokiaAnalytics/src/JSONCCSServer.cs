namespace Nokia.Analytics
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// AAC backend server configuration values.
  /// </summary>
  [DataContract]
  internal class JSONCCSServer
  {
    /// <summary>
    /// AAC url for Analytics.
    /// </summary>
    [DataMember( Name = "uri" )]
    public string URL { get; set; }

    /// <summary>
    /// AAC version.
    /// </summary>
    [DataMember( Name = "version" )]
    public string Version { get; set; }

    /// <summary>
    /// Configuration expiration time in hours.
    /// </summary>
    [DataMember( Name = "expiration" )]
    public int Expiration { get; set; }

    /// <summary>
    /// Creates a JSONCCSServer object with default values.
    /// </summary>
    public JSONCCSServer()
    {
      this.URL = String.Empty;
      this.Version = String.Empty;
      // 2880 hours is 120 days.
      this.Expiration = 2880;
    }
  }
}
