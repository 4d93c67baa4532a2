namespace Nokia.InAppAnalytics
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Nokia.InAppAnalytics.Internal.Logging;
    using Microsoft.Phone.Info;

    /// <summary>
    /// Common data used in the envelope instance of <see cref="JSONAnalytics"/>.
    /// </summary>
    [DataContract]
    internal class JSONAnalyticsCommonFields : IComparable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONAnalyticsCommonFields()
        {
            // Every serialized string starts as "" rather than null, so a fresh instance
            // serializes empty strings. Note that string.Compare sorts null before "", so null and
            // "" do not compare equal.
            this.DeviceType = string.Empty;
            this.RID = string.Empty;
            this.DeviceId = string.Empty;
            this.ClientName = string.Empty;
            this.ClientVersion = string.Empty;
            this.Home_MCC_MNC = string.Empty;
            this.Cell_MCC_MNC = string.Empty;
            this.PlatformName = string.Empty;
            this.PlatformVersion = string.Empty;
            this.ApiVersion = string.Empty;
            this.ApplicationLanguage = string.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object to be copied.</param>
        public JSONAnalyticsCommonFields(JSONAnalyticsCommonFields source)
        {
            // Strings are immutable, so plain assignment gives an independent copy. The deprecated
            // HomeMCC, HomeMNC, CellMCC and CellMNC are not copied and are null in the copy.
            this.DeviceType = source.DeviceType;
            this.RID = source.RID;
            this.DeviceId = source.DeviceId;
            this.ClientName = source.ClientName;
            this.ClientVersion = source.ClientVersion;
            this.Home_MCC_MNC = source.Home_MCC_MNC;
            this.Cell_MCC_MNC = source.Cell_MCC_MNC;
            this.PlatformName = source.PlatformName;
            this.PlatformVersion = source.PlatformVersion;
            this.ApiVersion = source.ApiVersion;
            this.ApplicationLanguage = source.ApplicationLanguage;
        }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        [DataMember(Name = "dt")]
        public string DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device Id (if present).
        /// </summary>
        [DataMember(Name = "ui")]
        [DefaultValue("")]
        public string DeviceId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the platform name (if any).
        /// </summary>
        [DataMember(Name = "pn")]
        public string PlatformName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the platform version (if any).
        /// </summary>
        [DataMember(Name = "pv")]
        public string PlatformVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the RID of the device, or empty string if not present.
        /// </summary>
        [DataMember(Name = "mi")]
        public string RID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the client software name (if any).
        /// </summary>
        [DataMember(Name = "an")]
        public string ClientName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the client software version (if any).
        /// </summary>
        [DataMember(Name = "av")]
        public string ClientVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the application language.
        /// </summary>
        [DataMember(Name = "al")]
        [DefaultValue("")]
        public string ApplicationLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Deprecated, do not use.
        ///
        /// Gets or sets the home MCC.
        /// </summary>
        [IgnoreDataMember]
        public string HomeMCC { get; set; }

        /// <summary>
        /// Deprecated, do not use.
        ///
        /// Gets or sets the home MNC.
        /// </summary>
        [IgnoreDataMember]
        public string HomeMNC { get; set; }

        /// <summary>
        /// Gets or sets the home network MCC-MNC.
        /// </summary>
        [DataMember(Name = "cr")]
        [DefaultValue("")]
        public string Home_MCC_MNC
        {
            // This combined value, not the deprecated HomeMCC/HomeMNC pair, is what is written
            // under "cr" and what CompareTo checks.
            get;
            set;
        }

        /// <summary>
        /// Deprecated, do not use.
        /// 
        /// Gets or sets the cell MCC.
        /// </summary>
        [IgnoreDataMember]
        public string CellMCC { get; set; }

        /// <summary>
        /// Deprecated, do not use.
        /// 
        /// Gets or sets the cell MNC.
        /// </summary>
        [IgnoreDataMember]
        public string CellMNC { get; set; }

        /// <summary>
        /// Gets or sets the cell network MCC-MNC.
        /// </summary>
        [DataMember(Name = "rc")]
        [DefaultValue("")]
        public string Cell_MCC_MNC
        {
            // This combined value, not the deprecated CellMCC/CellMNC pair, is what is written
            // under "rc" and what CompareTo checks.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the API version (if any). This is not the client version, not the underlying OS version,
        /// but the actual version of the API in .dll.
        /// </summary>
        [DataMember(Name = "nv")]
        public string ApiVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Bare bone comparison function.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>Difference of given object and this one..</returns>
        public int CompareTo(object obj)
        {
            var second = obj as JSONAnalyticsCommonFields;

            // A null or a foreign type returns 1, so it never compares equal.
            if (second == null)
            {
                return 1; // always differ
            }

            // Fields are compared in a fixed order, and the first mismatch decides the sign and is
            // the only one logged. Reordering the checks changes the sort order and which mismatch
            // is reported, but not whether two objects are equal.
            var temp = 0;

            // All comparisons are ordinal and ignore case, so "ABC" and "abc" count as the same.
            // Two batches differing only in letter case therefore compare equal.
            temp = string.Compare(this.DeviceId, second.DeviceId, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "device id mismatch... {0} vs {1}", this.DeviceId, second.DeviceId);
                return temp;
            }

            temp = string.Compare(this.RID, second.RID, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "RID mismatch... {0} vs {1}", this.RID, second.RID);
                return temp;
            }

            temp = string.Compare(this.ApiVersion, second.ApiVersion, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "API version mismatch... {0} vs {1}", this.ApiVersion, second.ApiVersion);
                return temp;
            }

            temp = string.Compare(this.ClientName, second.ClientName, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Client name mismatch... {0} vs {1}", this.ClientName, second.ClientName);
                return temp;
            }

            temp = string.Compare(this.ClientVersion, second.ClientVersion, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Client version mismatch... {0} vs {1}", this.ClientVersion, second.ClientVersion);
                return temp;
            }

            temp = string.Compare(this.PlatformVersion, second.PlatformVersion, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Platform version mismatch... {0} vs {1}", this.PlatformVersion, second.PlatformVersion);
                return temp;
            }

            temp = string.Compare(this.DeviceType, second.DeviceType, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Device type mismatch... {0} vs {1}", this.DeviceType, second.DeviceType);
                return temp;
            }

            temp = string.Compare(this.PlatformName, second.PlatformName, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Platform name mismatch... {0} vs {1}", this.PlatformName, second.PlatformName);
                return temp;
            }

            temp = string.Compare(this.ApplicationLanguage, second.ApplicationLanguage, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "App language mismatch... {0} vs {1}", this.ApplicationLanguage, second.ApplicationLanguage);
                return temp;
            }

            // Network codes must match too, so the same device on another home or cell network
            // gives a non-zero result.
            temp = string.Compare(this.Home_MCC_MNC, second.Home_MCC_MNC, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Home MCC/MNC mismatch... {0} vs {1}", this.Home_MCC_MNC, second.Home_MCC_MNC);
                return temp;
            }

            temp = string.Compare(this.Cell_MCC_MNC, second.Cell_MCC_MNC, StringComparison.OrdinalIgnoreCase);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "Cell MCC/MNC mismatch... {0} vs {1}", this.Cell_MCC_MNC, second.Cell_MCC_MNC);
                return temp;
            }

            // Zero only when all eleven serialized fields match ignoring case. The deprecated,
            // unserialized fields never take part.
            return 0;
        }

        /// <summary>
        /// Standard toString override for debug purposes.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Only RID and DeviceId are shown, labelled with their JSON names "mi" and "ui".
            return string.Format("MI: {0}, UI: {1}", this.RID, this.DeviceId);
        }
    }
}
