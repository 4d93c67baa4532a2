/*
 * Describes a client by key, type, name and version, serialized as a data contract through its
 * four public properties. Instances are equal, and hash alike, by key alone, while
 * CheckFullEquality compares all four values. Validate checks lengths and the type when called,
 * and IsValid reports whether key, name and version are all non-empty.
 */
using System;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Validation;

namespace Nokia.InAppAnalytics.Internal.Data.Framework
{
    [DataContract]
    internal class ClientInfo : IEquatable<ClientInfo>
    {
        #region Fields

        private ClientType type;

        private string key = string.Empty;

        private string name = string.Empty;

        private string version = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with an empty key, name and version and the Application type, so IsValid is false
        /// until all three strings are filled in.
        /// </summary>
        public ClientInfo()
            : this(string.Empty, ClientType.Application)
        {

        }

        public ClientInfo(string clientKey, ClientType clientType)
            : this(clientKey, clientType, string.Empty, string.Empty)
        {
        }

        public ClientInfo(string clientKey, ClientType clientType, string clientName, string clientVersion)
        {
            this.key = clientKey;
            this.type = clientType;
            this.name = clientName;
            this.version = clientVersion;
        }

        /// <summary>
        /// Copies value by value through the other instance's properties; strings are immutable, so
        /// later setter calls on either instance do not reach the other.
        /// </summary>
        public ClientInfo(ClientInfo other)
        {
            this.key = other.Key;
            this.type = other.Type;
            this.name = other.Name;
            this.version = other.Version;
        }
        #endregion

        #region Methods

        public void Validate()
        {
            // The key is checked on a local copy, so anything Validate writes back to it is not
            // stored; name and version below are passed by reference on the fields themselves, so
            // any change to them is kept.
            string keyCopy = this.Key;
            ApiStringValidation.Validate(ref keyCopy, true, ApiLimitationConstants.MAXIMUM_CLIENT_KEY_LENGTH, false, null);

            ApiStringValidation.Validate(ref name, true, ApiLimitationConstants.MAXIMUM_CLIENT_NAME_LENGTH, true, null);

            ApiStringValidation.Validate(ref version, true, ApiLimitationConstants.MAXIMUM_CLIENT_VERSION_LENGTH, true, null);

            // Catches type values cast from integers outside ClientType, which the Type setter
            // accepts.
            if (!Enum.IsDefined(typeof(ClientType), type))
            {
                throw new System.ArgumentException("Invalid client type", "client type");
            }
        }

        /// <summary>
        /// A shallow copy is enough because every field is a string or an enum value.
        /// </summary>
        public ClientInfo Clone()
        {
            return (ClientInfo)this.MemberwiseClone();
        }

        // Full compare of all values, including the key
        public bool CheckFullEquality(ClientInfo other)
        {
            return key.Equals(other.Key)
                && type == other.Type && version.Equals(other.Version) && name.Equals(other.Name);
        }

        /// <summary>
        /// Orders by string comparison, not numerically: "1.10" sorts before "1.9" because '1' is
        /// compared with '9' at the third character.
        /// </summary>
        public static int CompareVersions(ClientInfo left, ClientInfo right)
        {
            return left.Version.CompareTo(right.Version);
        }

        #endregion

        #region Properties

        [IgnoreDataMember]
        public bool IsValid
        {
            // Type plays no part in this check.
            get { return !(string.IsNullOrEmpty(key) || string.IsNullOrEmpty(version) || string.IsNullOrEmpty(name)); }
        }

        [DataMember]
        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        [DataMember]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [DataMember]
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        [DataMember]
        public ClientType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        #endregion

        #region Object overrides

        public bool Equals(ClientInfo other)
        {
            // Equals only checks client ID
            return this.key == other.Key;
        }

        public override string ToString()
        {
            return string.Format("key: {0}, name: {1}, version: {2}, type: {3}",
                                 this.Key, this.Name, this.Version, this.Type);
        }

        public override bool Equals(object other)
        {
            if (Object.ReferenceEquals(other, null))
                return false;
            if (Object.ReferenceEquals(this, other))
                return true;
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a ClientInfo.
            if (this.GetType() != other.GetType())
                return false;

            var casted = (ClientInfo)other;

            // Equals only checks client ID
            return Equals(casted);
        }

        /// <summary>
        /// Uses only Key, matching both Equals overloads, so instances with the same key but a
        /// different name or version hash alike and compare equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Key.GetHashCode();
        }

        #endregion
    }
}
