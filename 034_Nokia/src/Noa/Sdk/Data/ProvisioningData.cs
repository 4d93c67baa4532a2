/*
 * Holds the data types used for provisioning. ProvisioningDataSettings can be rebuilt from a
 * delimited string. SupplementaryInfo holds a clock offset and a device hash. ProvisioningDataUi
 * is a plain holder for one identity provider's icon, name, id and start and end URLs. Deserialize
 * splits its input on a fixed separator and assigns the parts by position.
 */
using System;
using System.Runtime.Serialization;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media.Imaging;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data
{
    [DataContract]
    internal class ProvisioningDataSettings
    {
        [DataMember]
        internal string Mcc { get; set; }

        [DataMember]
        internal string Version { get; set; }

        [DataMember]
        public string CultureString { get; set; }

        /// <summary>
        /// EmitDefaultValue false leaves Expiry out of the output while it holds default(DateTime).
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        internal DateTime Expiry { get; set; }

        [DataMember]
        internal string ScreenResolution { get; set; }

        /// <summary>
        /// Returns a new object rather than filling this one, or null when the content is null,
        /// empty or has fewer than four parts.
        /// </summary>
        internal ProvisioningDataSettings Deserialize(string content)
        {
            ProvisioningDataSettings localSettings = new ProvisioningDataSettings();
            if (!string.IsNullOrEmpty(content))
            {
                // Example: A__:<->:__B__:<->:__C__:<->:__0 gives Mcc A, Version B, CultureString C
                // and an Expiry at tick zero in UTC.
                string[] keyValue = content.Split(new[] { "__:<->:__" }, StringSplitOptions.None);
                if (keyValue.Length >= 4)
                {
                    localSettings.Mcc = keyValue[0];
                    localSettings.Version = keyValue[1];
                    localSettings.CultureString = keyValue[2];
                    try
                    {
                        // The fourth part is a UTC tick count. Text that is not a valid Int64, or
                        // a tick value out of range, falls back to default(DateTime).
                        localSettings.Expiry = new DateTime(Convert.ToInt64(keyValue[3]), DateTimeKind.Utc);
                    }
                    catch (Exception)
                    {
                        localSettings.Expiry = default(DateTime);
                    }
                    // Only exactly five parts set ScreenResolution; with six or more parts, the
                    // first four are still read and the rest are ignored.
                    if (keyValue.Length == 5)
                    {
                        localSettings.ScreenResolution = keyValue[4];
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
            return localSettings;
        }
    }

    [DataContract]
    internal class SupplementaryInfo
    {
        [DataMember]
        internal TimeSpan DeviceToServerTimeOffset { get; set; }

        [DataMember]
        internal string DeviceInfoHash { get; set; }
    }

    /// <summary>
    /// The only public type here; holds one identity provider's display data.
    /// </summary>
    public class ProvisioningDataUi
    {
        private BitmapImage _idpIconData;
        private string _idpName, _idpId;
        private string _startURL, _endURL;

        public BitmapImage Icon
        {
            get { return _idpIconData; }
            set { _idpIconData = value; }
        }

        public string Name
        {
            get { return _idpName; }
            set { _idpName = value; }
        }

        public string Id
        {
            get { return _idpId; }
            set { _idpId = value; }
        }

        public string startURL
        {
            get { return _startURL; }
            set { _startURL = value; }
        }

        public string endURL
        {
            get { return _endURL; }
            set { _endURL = value; }
        }
    }
}
