using System;
using System.Runtime.Serialization;

using Nokia.Analytics.Internal.Utilities;
using Nokia.Analytics.Internal.Enums;

namespace Nokia.Analytics
{
  /// <summary>
  /// A base class to represent the common elements among both JSONAnalyticsError and 
  /// JSONAnalyticsEvent objects. This class is an ABSTRACT base class; there is no 
  /// way to instantiate it.
  /// </summary>
  [DataContract]
  internal abstract class JSONAnalyticsCoreItem : IComparable<JSONAnalyticsCoreItem>, 
                                                  IEquatable<JSONAnalyticsCoreItem>
  {
    #region Properties

    /// <summary>
    /// The name of the screen being operated on when the event was generated.
    /// </summary>
    [DataMember(Name = "s")]
    public string ScreenName { get; set; }

    /// <summary>
    /// The name of the event within the scope of the screen it was generated in.
    /// </summary>
    [DataMember(Name = "ev")]
    public string EventName { get; set; }

    /// <summary>
    /// The type of event that occurred; this is a value from the InternalEventType enumeration. 
    /// TYPE : int (not null).
    /// </summary>
    [DataMember(Name = "et")]
    public int EventType { get; set; }
    #endregion

    #region Construction

    /// <summary>
    /// Event type 0 is not a valid InternalEventType; empty strings keep CompareTo away from null
    /// receivers.
    /// </summary>
    protected JSONAnalyticsCoreItem() 
      : this(eventType: 0 /* Invalid value */, screenName: string.Empty, eventName: string.Empty) { }

    /// <summary>
    /// A null source leaves every member at its default, so ScreenName and EventName stay null.
    /// </summary>
    protected JSONAnalyticsCoreItem(JSONAnalyticsCoreItem other)
    {
      if (other != null)
      {
        this.EventType  = other.EventType;
        this.ScreenName = other.ScreenName;
        this.EventName  = other.EventName;
      }
    }

    protected JSONAnalyticsCoreItem(InternalEventType eventType, string screenName, string eventName) 
      : this(eventType: (int)eventType, screenName: screenName, eventName: eventName) { }

    protected JSONAnalyticsCoreItem(int eventType, string screenName, string eventName)
    {
      this.EventType  = eventType;
      this.ScreenName = screenName;
      this.EventName  = eventName;
    }

    #endregion

    #region Interface Methods IEquatable and IComparable

    public bool Equals(JSONAnalyticsCoreItem other)
    {
      bool same = (this.CompareTo(other) == 0);
      return (same);
    }

    /// <summary>
    /// Ordering is by event type, then screen name, then event name. A null other always sorts
    /// after this item (-1). A null ScreenName or EventName on this instance throws when the type
    /// or screen name ties.
    /// </summary>
    public int CompareTo(JSONAnalyticsCoreItem other)
    {
      int delta = -1;
      if (other != null)
      {
        delta = this.EventType.CompareTo(other.EventType);
        if (delta == 0)
        {
          // String.CompareTo uses culture-sensitive comparison, so ordering may differ between
          // device locales.
          delta = this.ScreenName.CompareTo(other.ScreenName);

          if (delta == 0)
          {
            delta = this.EventName.CompareTo(other.EventName);
          }
        }
      }
      return (delta);
    }

    #endregion

    #region Object Methods, Equals and GetHashCode

    /// <summary>
    /// Hashes the same three members that CompareTo uses, keeping equal items on equal hash codes.
    /// </summary>
    public override int GetHashCode()
    {
      int hashCode = HashTools.Hash(this.ScreenName, this.EventName, this.EventType);

      return (hashCode);
    }

    public override bool Equals(object other)
    {
      if (object.ReferenceEquals(other, null))
      {
        return false;
      }

      // Referential equality is always true
      if (object.ReferenceEquals(this, other))
      {
        return true;
      }

      // Items of different subclasses are never equal here, even when their three members match.
      if (this.GetType() != other.GetType())
      {
        return false;
      }

      JSONAnalyticsCoreItem jsonAnalyticsCoreItem = (JSONAnalyticsCoreItem) other;

      // Compare field-by-field
      bool equals = this.Equals(jsonAnalyticsCoreItem);

      return (equals);
    }

    #endregion
  }
}
