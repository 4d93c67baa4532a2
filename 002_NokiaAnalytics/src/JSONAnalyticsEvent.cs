/*
 * Represents one recorded analytics event as sent in an envelope's event list, adding a timestamp,
 * time zone offset, session id and custom parameters to the core item fields. It is built empty
 * for deserialization, as a copy of another event, or from a session id and AnalyticsEventData.
 * Ordering uses timestamp and then session id, while equality also compares event name, screen
 * name and time zone.
 */
namespace Nokia.Analytics
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using Nokia.Analytics.Internal;

  /// <summary>
  /// Event in JSON representation.
  /// </summary>
  [DataContract]
  internal class JSONAnalyticsEvent : JSONAnalyticsCoreItem, System.IComparable<JSONAnalyticsEvent>, System.IEquatable<JSONAnalyticsEvent>
  {
    #region Data mebers

    public JSONAnalyticsEvent()
      : base()
    {
      this.Timestamp = 0;
      this.Timezone = 0;
      this.SessionId = string.Empty;
      this.CustomParameters = new Dictionary<string, object>();
    }

    public JSONAnalyticsEvent( JSONAnalyticsEvent source )
      : base( source )
    {
      this.Timestamp = source.Timestamp;
      this.Timezone = source.Timezone;
      this.SessionId = source.SessionId;
      // A new dictionary is made, so adding or removing parameters on the copy leaves the source's
      // dictionary unchanged, though the parameter values themselves are shared.
      this.CustomParameters = new Dictionary<string, object>( source.CustomParameters );
    }

    public JSONAnalyticsEvent( string sessionId, AnalyticsEventData eventData )
      : base( eventData.InternalEventType, eventData.ScreenName, eventData.EventName )
    {
      System.DateTime eventTimestamp = eventData.Timestamp;
      // Both values come from the same eventData timestamp, so ts and tz describe one instant.
      this.Timestamp = Nokia.Analytics.Internal.Utilities.TimeUtils.GetTimeSince1970InMilliseconds( eventTimestamp );
      this.Timezone = Nokia.Analytics.Internal.Utilities.TimeUtils.GetUtcTimezoneOffset( eventTimestamp );
      this.SessionId = sessionId;
      // With no combined parameters an empty dictionary is used instead of a copy, so
      // CustomParameters is never null after this constructor.
      if (eventData.Parameters.CountCombined > 0)
      {
        this.CustomParameters = new Dictionary<string, object>( eventData.Parameters.CombinedCustomParameterData );
      }
      else
      {
        this.CustomParameters = new Dictionary<string, object>();
      }
    }

    #endregion

    /// <summary>
    /// Unix time of creation.
    /// </summary>
    [DataMember( Name = "ts" )]
    public long Timestamp { get; set; }

    /// <summary>
    /// UTC offset in minutes.
    /// </summary>
    [DataMember( Name = "tz" )]
    public int Timezone { get; set; }

    /// <summary>
    /// Session identifier to group events. For now this is app run instance id.
    /// </summary>
    [DataMember( Name = "si" )]
    public string SessionId { get; set; }

    /// <summary>
    /// Dictionary of custom parameters to give some context as to what was running when a crash occurred.
    /// </summary>
    [DataMember( Name = "tt" )]
    public Dictionary<string, object> CustomParameters { get; set; }

    /// <summary>
    /// The value is false as written, and it is excluded from serialization.
    /// </summary>
    [IgnoreDataMember]
    public bool IsTraced { get { bool result = false; return result; } }

    #region IComparable implementation

    public int CompareTo( JSONAnalyticsEvent other )
    {
      // A null other sorts this event first. Otherwise timestamps decide, and equal timestamps
      // fall back to session id using culture-sensitive string comparison.
      int valueToReturn = -1; // Signals that other is smaller

      if (other != null)
      {
        valueToReturn = Timestamp.CompareTo( other.Timestamp );
        if (valueToReturn == 0)
        {
          valueToReturn = SessionId.CompareTo( other.SessionId );
        }
      }

      return valueToReturn;
    }

    #endregion

    #region IEquatable implementation

    public bool Equals( JSONAnalyticsEvent other )
    {
      bool returnValue = false;

      // Fields are checked cheapest first and the checks stop at the first difference. Event type
      // and custom parameters are not compared, so two events that differ only there count as
      // equal.
      if (object.ReferenceEquals( this, other ))
      {
        returnValue = true;
      }
      else if (other != null && Timestamp == other.Timestamp)
      {
        returnValue = System.String.Compare( SessionId, other.SessionId, System.StringComparison.CurrentCulture ) == 0;
        if (returnValue)
        {
          returnValue = System.String.Compare( EventName, other.EventName, System.StringComparison.CurrentCulture ) == 0;
          if (returnValue)
          {
            returnValue = System.String.Compare( ScreenName, other.ScreenName, System.StringComparison.CurrentCulture ) == 0;
            if (returnValue)
            {
              returnValue = Timezone == other.Timezone;
            }
          }
        }
      }

      return returnValue;
    }

    #endregion

  }
}
