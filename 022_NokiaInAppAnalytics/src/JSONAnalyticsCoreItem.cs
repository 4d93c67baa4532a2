/*
 * Base for analytics items serialized through DataContract under the short member names "s", "ev"
 * and "et". Items are ordered by event type, then screen name, then event name, and equality is
 * defined as a zero comparison. The hash code is fed the same three fields. Equals(object) adds an
 * exact runtime type check that the typed overload lacks.
 */
using System;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics
{
    [DataContract]
    internal abstract class JSONAnalyticsCoreItem : IComparable<JSONAnalyticsCoreItem>, IEquatable<JSONAnalyticsCoreItem>
    {
        /// <summary>
        /// Gives event type 0 with empty strings rather than nulls.
        /// </summary>
        protected JSONAnalyticsCoreItem() : this(0, string.Empty, string.Empty)
        {
        }

        protected JSONAnalyticsCoreItem(JSONAnalyticsCoreItem other)
        {
            // A null source leaves the defaults: event type 0 and null strings.
            if (other != null)
            {
                EventType = other.EventType;
                ScreenName = other.ScreenName;
                EventName = other.EventName;
            }
        }

        /// <summary>
        /// Stores the enum's integer value, which is what is serialized as "et".
        /// </summary>
        protected JSONAnalyticsCoreItem(InternalEventType eventType, string screenName, string eventName)
            : this((int) eventType, screenName, eventName)
        {
        }

        protected JSONAnalyticsCoreItem(int eventType, string screenName, string eventName)
        {
            this.EventType = eventType;
            this.ScreenName = screenName;
            this.EventName = eventName;
        }

        #region Json File Item Properties

        [DataMember(Name = "s")]
        public string ScreenName { get; set; }

        [DataMember(Name = "ev")]
        public string EventName { get; set; }

        [DataMember(Name = "et")]
        public int EventType { get; set; }

        #endregion

        public bool Equals(JSONAnalyticsCoreItem other)
        {
            return (CompareTo(other) == 0);
        }

        public int CompareTo(JSONAnalyticsCoreItem other)
        {
            // A null other gives -1, so Equals(null) is false.
            var comparisonValue = -1;

            if (other != null)
            {
                comparisonValue = EventType.CompareTo(other.EventType);

                if (comparisonValue == 0)
                {
                    // string.CompareTo compares using the current culture, so both ordering and
                    // equality of names follow that culture's rules.
                    comparisonValue = ScreenName.CompareTo(other.ScreenName);

                    if (comparisonValue == 0)
                    {
                        comparisonValue = EventName.CompareTo(other.EventName);
                    }
                }
            }

            return comparisonValue;
        }

        public override string ToString()
        {
            // The d2 format pads the event type to two digits, so 3 prints as "03".
            return string.Format("et: {0:d2}, sn: [{1}], en: [{2}]", EventType, ScreenName, EventName);
        }

        public override int GetHashCode()
        {
            return HashTools.Hash(ScreenName, EventName, EventType);
        }

        public override bool Equals(object other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Check we're comparing the same type.
            if (this.GetType() != other.GetType())
            {
                return false;
            }

            // Reached only for the exact same runtime type. Two different subclasses with equal
            // fields are unequal here, though the typed Equals would call them equal.
            var casted = (JSONAnalyticsCoreItem) other;
            return Equals(casted);
        }
    }
}
