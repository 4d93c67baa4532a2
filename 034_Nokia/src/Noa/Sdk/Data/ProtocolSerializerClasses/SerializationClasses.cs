/*
 * Small data contracts for the consent-variant query and the device information update.
 * ConsentQueryData works out its country from the current region each time it is read.
 * DeviceInfoUpdateData creates its DevicesInformationData on first access. Unset device fields are
 * left out of the output, while deviceIdentifier always comes from PlatformServices.
 */
using System.Globalization;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [DataContract(Name = "consentQueryVariantResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class CommunicationOptionsVariantData
    {
        /// <summary>
        /// Filled from the consentQueryVariant element of the response.
        /// </summary>
        [DataMember(Name = "consentQueryVariant")]
        internal ConsentType ConsentType { get; set; }
    }

    [DataContract(Name = "consentQueryVariantRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ConsentQueryData : BaseSerializer
    {
        [DataMember(Name = "country")]
        internal string country
        {
            get
            {
                // Read at every serialization, so the value follows the device's current region
                // settings.
                string regionCode = RegionInfo.CurrentRegion.TwoLetterISORegionName;
                if (string.IsNullOrEmpty(regionCode))
                {
                    // If the two-letter region name is empty, the region's currency symbol is sent
                    // in its place.
                    regionCode = RegionInfo.CurrentRegion.ISOCurrencySymbol;
                }
                return regionCode;
            }
            set { }
        }
    }

    [DataContract(Name = "devicesUpdateRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class DeviceInfoUpdateData : BaseSerializer
    {
        private DevicesInformationData _deviceInfo;

        [DataMember(Name = "deviceInformation")]
        internal DevicesInformationData DeviceInfo
        {
            get
            {
                // Created on first read; because the setter discards values, fields are filled
                // through the instance returned here.
                if (_deviceInfo == null)
                {
                    _deviceInfo = new DevicesInformationData();
                }

                return _deviceInfo;
            }
            set
            {
            }
        }
    }

    [DataContract(Name = "deviceInformation", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class DevicesInformationData
    {
        /// <summary>
        /// EmitDefaultValue false leaves out any member that is null, so only populated fields
        /// appear.
        /// </summary>
        [DataMember(Order = 0, EmitDefaultValue = false)]
        internal string mobilePhoneSerialNumber { get; set; }

        [DataMember(Order = 1, EmitDefaultValue = false)]
        internal string mcc { get; set; }

        [DataMember(Order = 2, EmitDefaultValue = false)]
        internal string mnc { get; set; }

        [DataMember(Order = 3, EmitDefaultValue = false)]
        internal string hashedMSIN { get; set; }

        [DataMember(Order = 4, EmitDefaultValue = false)]
        internal string networkMCC { get; set; }

        [DataMember(Order = 5, EmitDefaultValue = false)]
        internal string networkMNC { get; set; }

        [DataMember(Order = 6, EmitDefaultValue = false)]
        internal string deviceLanguage { get; set; }

        /// <summary>
        /// Order values only need to increase, so 9 still places this member after deviceLanguage.
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        internal string deviceIdentifier
        {
            // Not stored: every read calls PlatformServices, and the empty setter drops incoming
            // values.
            get { return PlatformServices.GetUniqueDeviceIdentifier(); }
            set { }
        }
    }
}
