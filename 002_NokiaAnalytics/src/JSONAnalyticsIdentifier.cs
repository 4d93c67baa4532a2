using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Common;

namespace Nokia.Analytics
{
    /// <summary>
    /// A key/type/value triple serialized under the lowercase names "key", "type" and "value". The
    /// three-argument constructor requires a key, while type and value may be empty.
    /// </summary>
    [DataContract]
    class JSONAnalyticsIdentifier : IComparable, IEquatable<JSONAnalyticsIdentifier>
    {
        /// <summary>
        /// The key property defines the content type and should be well documented
        /// </summary>
        private string key = String.Empty;

        /// <summary>
        /// The type property defines the format of value and is used for transport layer data validation.
        /// For example: We have an content type of 'version' which will have a value 
        /// of 1.0
        /// In this instance this property will return the value 'integer' as the key contains decimal
        /// values and is therefore incompatible with the type integer.
        /// If the key was to be revisioned to say 'version1.2' the type property could then return
        /// value string.
        /// </summary>
        private string type = String.Empty;

        /// <summary>
        /// The actual value which should have the content type as defined by the key.
        /// For example if the content type 'appName' the value of the content could be 'TestApp'.
        /// </summary>
        private string value = String.Empty;

        /// <summary>
        /// The default constructor creates an identifier that has empty properties. This is provided
        /// because the datagramiser class requires a default constructor.
        /// You should always ensure your identifier is populated at creation as can lead to unpredictable data
        /// JSON should you use empty properties.
        /// </summary>
        public JSONAnalyticsIdentifier()
        {
            // Unlike the other constructors, this leaves Key empty and performs no check.
            Key = String.Empty;
            Type = String.Empty;
            Value = String.Empty;
        }

        /// <summary>
        /// This constructor creates an identifier that has the content type as specified by the key parameter.
        /// With the type initialised to an empty string and the value as specified by the parameters.
        /// </summary>
        /// <param name="key">
        /// The key defines the content type, as such, this should be well documented.
        /// </param>
        /// <param name="value">
        /// The value should have the format which adheres to the content type as defined by the key.
        /// </param>
        public JSONAnalyticsIdentifier(string key, string value)
            :
            this(key, String.Empty, value)
        {
        }

        /// <summary>
        /// This constructor creates an identifier that defines the content type as specified by the key parameter.
        /// The format of which will be as specified by the type parameter 
        /// and will contain a value defined in the value parameters
        /// </summary>
        /// <param name="key">
        /// The key defines the content type, defining what the information to be transmitted is.
        /// </param>
        /// <param name="type">
        /// The type defines the format of the the value parameter, as such it should agree with the value format.
        /// </param>
        /// <param name="value">
        /// The value should have the format which adheres to the content type as defined by the key.
        /// For example if the content type 'appName' the value of the content could be 'TestApp'.
        /// </param>
        public JSONAnalyticsIdentifier(string key, string type, string value)
        {
            // Only key is validated, and a null key also raises ArgumentOutOfRangeException rather
            // than ArgumentNullException. Type and value may be null or empty.
            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentOutOfRangeException("key", "Identifier key can't be empty.");
            }

            Key = key;
            Type = type;
            Value = value;
        }

        /// <summary>
        /// This is a copy constructor which creates a copy of this JSONAnalyticsIdentifier
        /// </summary>
        /// <param name="source">
        /// this is the source JSONAnalyticsIdentifier that will be copied and the properties key, type
        /// and value assigned to the new type.
        /// </param>
        public JSONAnalyticsIdentifier(JSONAnalyticsIdentifier source)
        {
            // Throws NullReferenceException when source is null. Strings are immutable, so sharing
            // the references yields an independent copy. No key check runs, so copying an
            // empty-keyed instance keeps the empty key.
            Key = source.Key;
            Type = source.Type;
            Value = source.Value;
        }

        #region Object Properties

        /// <summary>
        /// The key property defines the content type and should be well documented
        /// </summary>
        [DataMember(Name = "key")]
        public string Key
        {
            get
            {
                return key;
            }

            // No validation here, so Key can become empty or null after construction.
            set
            {
                key = value;
            }
        }

        /// <summary>
        /// The type property defines the format of value and is used for transport layer data validation.
        /// For example: We have an content type of 'version' which will have a value 
        /// of 1.0
        /// In this instance this property will return the value 'integer' as the key contains decimal
        /// values and is therefore incompatible with the type integer.
        /// If the key was to be revisioned to say 'version1.2' the type property could then return
        /// value string.
        /// </summary>
        [DefaultValue("")]
        [DataMember(Name = "type")]
        public string Type
        {
            get
            {
                return type;
            }

            // Accepts null as well as empty.
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// The actual value which should have the content type as defined by the key.
        /// For example if the content type 'appName' the value of the content could be 'TestApp'.
        /// </summary>
        [DataMember(Name = "value")]
        public string Value
        {
            get
            {
                return value;
            }

            set
            {
                this.value = value;
            }
        }
        #endregion

        #region IComparable, IEquatable Interfaces

        /// <summary>
        /// IComparable requires the declaration of a CompareTo method.
        /// This methods compares this instance with the object provided. It returns the following
        /// integer values:
        ///  v &lt; 0 This instance precedes the supplied object
        ///  v == 0 This instance is in the same position in the sort order as the supplied object
        ///  v &gt; 0 This instance follows the supplied object
        /// </summary>
        /// <param name="obj">
        /// The object that the component of this class compared against.
        /// </param>
        /// <returns>
        /// The integer value of this object instances position in the sort order shown above.
        /// </returns>
        public int CompareTo(object obj)
        {
            int result = 0;

            // Anything that is not a JSONAnalyticsIdentifier, null included, makes this instance
            // sort after it.
            JSONAnalyticsIdentifier c = obj as JSONAnalyticsIdentifier;

            if (c == null)
            {
                result = 1;
            }
            else
            {
                // Ordering is Key, then Type, then Value, each ordinal and case-insensitive. For
                // example, ("App","","x") against ("app","","X") returns 0.
                result = String.Compare(Key, c.Key, StringComparison.OrdinalIgnoreCase);

                if (result == 0)
                {
                    result = String.Compare(Type, c.Type, StringComparison.OrdinalIgnoreCase);

                    if (result == 0)
                    {
                        result = String.Compare(Value, c.Value, StringComparison.OrdinalIgnoreCase);
                    }  // If identifiers have the same type

                }  // If identifiers have the same key

            }  // If the source object was cast as a JSONAnalyticsIdentifier object

            return result;

        }  // CompareTo()

        /// <summary>
        /// IEquatable requires the declaration of a Equals method.
        /// This methods takes a JSONAnalyticsIdentifier object as a parameter and make a determination
        /// as to whether it is equal to the instance of this object.
        /// </summary>
        /// <param name="other">
        /// The JSON Analytics identifier to compare against.
        /// </param>
        /// <returns>
        /// true if the objects are the same and false if they are not.
        /// </returns>
        public bool Equals(JSONAnalyticsIdentifier other)
        {
            // Ordinal and case-sensitive, so "App" and "app" compare equal in CompareTo but
            // unequal here. A null other throws NullReferenceException.
            return ((Key == other.Key) && (Type == other.Type) && (Value == other.Value));

        }  // Equals()

        #endregion // IComparable, IEquatable Interfaces

    }  // class JSONAnalyticsIdentifier

}  // namespace Nokia.Analytics
