namespace Nokia.Analytics
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Logging configuration values.
  /// </summary>
  [DataContract]
  internal class JSONCCSLogging
  {
    /// <summary>
    /// Set to true, if location information shall not be collected.
    /// </summary>
    [DataMember( Name = "disableLocation" )]
    public bool DisableLocation { get; set; }

    /// <summary>
    /// Set to true, if analytics data shall always be anonymous
    /// </summary>
    [DataMember( Name = "alwaysAnonymous" )]
    public bool AlwaysAnonymous { get; set; }

    /// <summary>
    /// Frequency capping or rate limit. The value determines the maximum number of permissible events
    /// per day. This is an developer input validation check.
    /// </summary>
    [DataMember( Name = "frequencyCapping" )]
    public int FrequencyCapping { get; set; }

    /// <summary>
    /// The logging policy as an enumeration.
    /// </summary>
    [IgnoreDataMember]
    public LoggingPolicies Policy
    {
      get
      {
        // An empty policy name means Raw. An unknown name makes Enum.Parse throw, matching
        // case-insensitively.
        return String.IsNullOrEmpty( this.PolicyName ) ? LoggingPolicies.Raw : (LoggingPolicies) Enum.Parse( typeof( LoggingPolicies ), this.PolicyName, true );
      }
      set
      {
        this.PolicyName = value.ToString();
      }
    }

    /// <summary>
    /// The name of the logging policy.
    /// </summary>
    [DataMember( Name = "type" )]
    public string PolicyName { get; set; }

    /// <summary>
    /// Creates a JSONCCSLogging object with default values.
    /// </summary>
    public JSONCCSLogging()
    {
      this.DisableLocation = false;
      this.AlwaysAnonymous = false;
      // Defaults to one event per day until the server sends a value.
      this.FrequencyCapping = 1;
      this.Policy = LoggingPolicies.Raw;
    }

    /// <summary>
    /// The policies that determine how events are logged.
    /// </summary>
    public enum LoggingPolicies
    {
      /// <summary>
      /// Log neither events nor counters
      /// </summary>
      None = 0,

      /// <summary>
      /// Log all of the events
      /// </summary>
      Raw = 1,

      /// <summary>
      /// Log the events count
      /// </summary>
      Counters = 2,

      /// <summary>
      /// Log both events and counters
      /// </summary>
      Both = 3
    }
  }


}
