using System.Runtime.Serialization;
namespace Nokia.Analytics
{
  /// <summary>
  /// This class contains AAC configurable cathegories 
  /// of metrics gathered by AnalyticsClientMetrics component
  /// </summary>
  /// <remarks>
  /// Accepts <code>null</code> for disabling metrcis of particular cathegory
  /// </remarks>
  [DataContract]
  internal class JSONCCSMetrics
  {

    /// <summary>
    /// Creates a new instance of a class that contains AAC configurable cathegories 
    /// of metrics gathered by AnalyticsClientMetrics component
    /// </summary>
    public JSONCCSMetrics()
    { }
    /// <summary>
    /// Creates a new instance of a class that contains AAC configurable cathegories 
    /// of metrics gathered by AnalyticsClientMetrics component
    /// </summary>
    /// <param name="communication">
    /// Indicates whether networking metrics shall be logged by 
    /// AAC client SDK</param>
    /// <param name="data">
    /// Indicates whether data metrics shall be logged by 
    /// AAC client SDK
    /// </param>
    ///  <param name="error">
    /// Indicates whether error and exeption metrics shall be logged by 
    /// AAC client SDK
    /// </param>
    public JSONCCSMetrics (bool? communication, bool? data, bool? error)
    {
      // Null means the category is disabled, not that it is left unset.
      CommunicationMetricsEnabled = communication;
      DataManagementMetricsEnabled = data;
      ErrorMetricsEnabled = error;
    }

    /// <summary>
    /// Initializes new instance of a class JSONCCSMetrics from existing one
    /// </summary>
    /// <param name="other">Object to copy a data from. Can be null</param>
    public JSONCCSMetrics (JSONCCSMetrics other)
    {
      // A null source leaves all three values null, so all categories are disabled.
      if(null != other) 
      {
        CommunicationMetricsEnabled = other.CommunicationMetricsEnabled;
        DataManagementMetricsEnabled = other.DataManagementMetricsEnabled;
        ErrorMetricsEnabled = other.ErrorMetricsEnabled;
      }
    }

    /// <summary>
    /// Indicates whether networking metrics are enabled by AAC
    /// </summary>
    [DataMember( Name = "aac.metrics.communication", IsRequired = false)]
    public bool? CommunicationMetricsEnabled { get; set; }

    /// <summary>
    /// Indicates whether data (file saving, deleting) metrics are enabled by AAC
    /// </summary>
    [DataMember( Name = "aac.metrics.data.management", IsRequired = false)]
    public bool? DataManagementMetricsEnabled { get; set; }

    /// <summary>
    /// Indicates whether error (exception handling and reporting independently of usacge analytics) metrics are enabled by AAC
    /// </summary>
      [DataMember( Name = "aac.metrics.error", IsRequired = false)]
    public bool? ErrorMetricsEnabled { get; set; }

    /// <summary>
    /// Returns default static object used for metrics config
    /// that is sent to client on every new session in 
    /// the EnvelopeCommunicationQueue
    /// </summary>
    [IgnoreDataMember]
    public static JSONCCSMetrics DefaultInstance
    { get
      {
      // A new instance on each read with everything enabled, so callers may change it freely.
      return new JSONCCSMetrics (true,true,true);
      }
    }
  }
}
