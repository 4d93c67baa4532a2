namespace Nokia.InAppAnalytics.Internal.Data.Global
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;

    using Nokia.InAppAnalytics.Internal.Data.Framework;
    using Nokia.InAppAnalytics.Internal.Logging;

    using Common = Nokia.InAppAnalytics.Internal.Common.Common;

    /// <summary>
    /// Manages the device, user and analytics identifiers.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The device identifier is actually the same for every request but is managed 
    /// as part of the identifiers.
    /// </para>
    /// <para>
    /// The user identifier is the identifier that can be connected to a user. It is often
    /// immutable and therefore the analytics identifier is provided.
    /// </para>
    /// <para>
    /// The analytics identifier is randomly regenerated each time there is a new session.
    /// The intent of the analytics identifier is that it can be included in crash reports
    /// and therefore not uniquely connected to the user.
    /// </para>
    /// <para>
    /// <see cref="GlobalData"/>.
    /// </para>
    /// </remarks>
    [DataContract]
    internal partial class GlobalDataIdentifiers : DataSubordinate
    {
        private User userId;

        private Regenerable regenerableId;

        public GlobalDataIdentifiers(
            GlobalData controller)
            : base(controller)
        {
            // The regenerable identifier is built before the user identifier, so the analytics
            // identifier exists even if reading the device identifier logs an exception.
            this.regenerableId = new Regenerable(this);
            this.userId = new User(this);
        }

        /// <summary>
        /// Only the analytics identifier is regenerated. The device-based user identifier is read
        /// once in the User constructor and is never reset here.
        /// </summary>
        public void ResetUserIdentifiers()
        {
            this.RegenerableId.Reset();
        }

        [DataMember]
        public Regenerable RegenerableId
        {
            get
            {
                // All identifier fields share the controller's lock, so reads and swaps stay
                // consistent with the other data held by the same GlobalData.
                lock (this.ControllerLock)
                {
                    return this.regenerableId;
                }
            }
            set
            {
                lock (this.ControllerLock)
                {
                    this.regenerableId = value;
                }
            }
        }

        [DataMember]
        public User UserId
        {
            get
            {
                lock (this.ControllerLock)
                {
                    return this.userId;
                }
            }
            set
            {
                lock (this.ControllerLock)
                {
                    this.userId = value;
                }
            }
        }

        [DataContract]
        public class Regenerable : DataSubordinate
        {
            /// <summary>
            /// Held for the nested type's lifetime. The base class shares the parent's controller
            /// and therefore its lock.
            /// </summary>
            private readonly GlobalDataIdentifiers parent;

            private string rid = string.Empty;

            public Regenerable(
                GlobalDataIdentifiers parent)
                : base(parent.Controller)
            {
                this.parent = parent;
                // Every new instance starts with a fresh identifier, so HasRID is true after
                // construction unless validation empties the value.
                this.Reset();
            }

            public void Reset()
            {
                this.RegenerateRID();
            }

            [IgnoreDataMember]
            public bool HasRID
            {
                get
                {
                    // An empty or null value counts as having no identifier.
                    return false == string.IsNullOrEmpty(this.Value);
                }
            }

            [DataMember]
            public string Value
            {
                get
                {
                    lock (this.ControllerLock)
                    {
                        return this.rid;
                    }
                }

                set
                {
                    lock (this.ControllerLock)
                    {
                        this.rid = value;
                        // This setter is also used by data-contract deserialization, so a restored
                        // value replaces the generated one without validation.
                        LoggingManager.InfoExit(LogCategory.GlobalData, "RID is generated as: {0}", value);
                    }
                }
            }

            /// <summary>
            /// Generates a new RID.
            /// </summary>
            /// <remarks>
            /// <para>The RID is unique to this app install for this session.</para>
            /// </remarks>
            private void RegenerateRID()
            {
                LoggingManager.InfoEntry(LogCategory.GlobalData, string.Empty);

                // Captured only so the exit log can show both the previous and the new value.
                string oldRID = this.Value;
                //  Platform override usage from WP 7.5 Update.

                string platformRID = string.Empty;
                try
                {
                    object installId;
                    // A missing property, a null value or an exception all leave platformRID
                    // empty. The random fallback below then takes over.
                    if (Microsoft.Phone.Info.DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out installId) && installId != null)
                    {
                        // The raw platform bytes are never stored. Only their salted hash is kept.
                        platformRID = Common.ComputeSaltedSHA(installId as byte[]);
                    }
                }
                catch (Exception ex)
                {
                    LoggingManager.Exception(ex);
                }
                finally
                {
                    // Runs in finally so a value is produced even after an exception. It also runs
                    // when the hash itself returned empty.
                    if (string.IsNullOrEmpty(platformRID))
                    {
                        // Sixteen random bytes are hashed the same way, so both paths give a value
                        // in the same format.
                        byte[] randomBytes = new byte[16];
                        new Random().NextBytes(randomBytes);
                        platformRID = Common.ComputeSaltedSHA(randomBytes);
                    }
                }

                // Limits the value to 36 characters under the OWASP format rules. The true
                // argument marks it as renewable, unlike the device identifier.
                Validation.ApiStringValidation.Validate(
                    ref platformRID, 
                    true, 
                    36, 
                    false, 
                    Validation.ApiStringFormatRestrictions.OwaspFormatter);

                // Assigned through the locked setter, so readers never see a half-built value.
                this.Value = platformRID;

                LoggingManager.InfoExit(LogCategory.GlobalData, "old: {0}, new: {1}", oldRID, this.Value);
            }
        }

        [DataContract]
        public partial class User : DataSubordinate
        {
            private readonly GlobalDataIdentifiers parent;
            private readonly string primaryId;
            
            public User(
                GlobalDataIdentifiers parent)
                : base(parent.Controller)
            {
                this.parent = parent;

                // Read once per instance. Value always returns this cached string, and it is not
                // serialized.
                this.primaryId = GetDeviceUniqueId();
            }

            [IgnoreDataMember]
            public string Value
            {
                get
                {
                    lock (this.ControllerLock)
                    {
                        var uid = this.primaryId;
                        // Logged on every read, so this runs under the lock each time Value is
                        // used.
                        LoggingManager.InfoExit(LogCategory.GlobalData, "id: {0}", uid);
                        return uid;
                    }
                }
            }

            /// <summary>
            /// Gets the current device identifier.
            /// </summary>
            private static string GetDeviceUniqueId()
            {
                LoggingManager.InfoEntry(LogCategory.GlobalData, string.Empty);

                /*
                 * You can use this identifier to identify a device when making analytics data calls.
                 * For example, when all of the user's usage data is being reported to your own 
                 * database, you can use the unique identifier to determine how the usage pattern 
                 * varies between different user devices.
                 * 
                 * Note that apps cannot get the unique device identifier for another device. 
                 * Apps can get the value only for the device on which it is running.
                 */

                string uid = string.Empty;

                try
                {
                    object deviceId;

                    // If this API does not work (returning null or raising an excerption), take the appropriate action to
                    // ensure that an error case is handled.
                    if (Microsoft.Phone.Info.DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out deviceId) && deviceId != null)
                    {
                        // Base64 of the platform bytes. For example, 20 bytes become 28 characters
                        // and 30 bytes become 40.
                        uid = Convert.ToBase64String(deviceId as byte[]);
                    }
                }
                catch (Exception ex)
                {
                    // On failure uid stays empty and still passes through validation below.
                    LoggingManager.Exception(ex);
                }

                // UID is a base64 version of DeviceUniqueId which is 20 bytes. Base64 string length
                // for 20 bytes is 28-bytes. But around WP75 some devices started to return 40 bytes.
                // So to future proof, we set max length to 40 bytes.

                Validation.ApiStringValidation.Validate(
                    ref uid, 
                    false, // renewable: Can it be re-tried to get the uid later
                    40, 
                    false, 
                    Validation.ApiStringFormatRestrictions.OwaspFormatter);

                // The value returned here is the validated one, which may differ from the raw
                // Base64 text.
                LoggingManager.InfoExit(LogCategory.GlobalData, "Device ID is: {0}", uid);

                return uid;
            }
        }
    }
}
