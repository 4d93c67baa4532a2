namespace Nokia.Analytics
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Counter datastructure to be used when recording counters in analytics.
  /// </summary>
  [DataContract]
  internal class JSONAnalyticsCounter : JSONAnalyticsCoreItem
  {
    #region Data mebers

    /// <summary>
    /// Parameterless constructor for deserialization; the count starts at 0.
    /// </summary>
    public JSONAnalyticsCounter()
      : base()
    { }

    /// <summary>
    /// Constructor for a counter.
    /// </summary>
    /// <param name="eventType">What type of counter.</param>
    /// <param name="screenName">Screen where counter was recorded.</param>
    /// <param name="eventName">Identifier for the counter.</param>
    public JSONAnalyticsCounter( int eventType, string screenName, string eventName )
      : this( eventType, screenName, eventName, 0 )
    { }

    /// <summary>
    /// Copies type, screen, name and count; the copy is independent of the source.
    /// </summary>
    public JSONAnalyticsCounter( JSONAnalyticsCounter source )
      : this( source.EventType, source.ScreenName, source.EventName, source.Count )
    { }

    /// <summary>
    /// Detailed constructor for a counter.
    /// </summary>
    /// <param name="eventType">What type of counter.</param>
    /// <param name="screenName">Screen where counter was recorded.</param>
    /// <param name="eventName">Identifier for the counter.</param>
    /// <param name="count">Value for the counter.</param>
    public JSONAnalyticsCounter( int eventType, string screenName, string eventName, int count )
      : base( eventType, screenName, eventName )
    {
      this.Count = count;
    }

    #endregion

    /// <summary>
    /// Number of times a counter has been checked.
    /// </summary>
    [DataMember( Name = "cnt" )]
    public int Count { get; set; }

    /// <summary>
    /// Increments the internal counter by one.
    /// </summary>
    internal void Increment()
    {
      // Unchecked addition: past int.MaxValue the count wraps to a negative value.
      this.Count += 1;
    }
  }
}
