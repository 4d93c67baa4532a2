using System;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.OPE.OpeLib.General;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Phone.Device;
using ServiceDetails = Nokia.OPE.OpeLib.General.ServiceDetails;

namespace Nokia.Media.MusicClient.Models.Payment
{
    /// <summary>
    /// Configurable Settings for OPE.
    /// </summary>
    public class OpeSettings : IOpeSettings
    {
        /// <summary>
        /// Gets or sets the application culture.
        /// </summary>
        /// <value>
        /// The application culture.
        /// </value>
        [Inject]
        public IApplicationCulture ApplicationCulture { private get; set; }

        /// <summary>
        /// Gets or sets the device identifiers.
        /// </summary>
        /// <value>
        /// The device identifiers.
        /// </value>
        [Inject]
        public IDeviceIdentifiers DeviceIdentifiers { private get; set; }

        /// <summary>
        /// Gets or sets the nokia account settings.
        /// </summary>
        /// <value>
        /// The nokia account settings.
        /// </value>
        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        /// <summary>
        /// Gets or sets the nokia ope add card settings.
        /// </summary>
        /// <value>
        /// The nokia ope add card settings.
        /// </value>
        [Inject]
        public INokiaOpeAddCardSettings NokiaOpeAddCardSettings { private get; set; }

        /// <summary>
        /// Gets or sets the nokia ope settings.
        /// </summary>
        /// <value>
        /// The nokia ope settings.
        /// </value>
        [Inject]
        public INokiaOpeSettings NokiaOpeSettings { private get; set; }

        /// <summary>
        /// Gets the add card service details.
        /// </summary>
        /// <value>
        /// The add card service details.
        /// </value>
        public ServiceDetails AddCardServiceDetails
        {
            // A new object is built on every read from the add-card settings.
            get { return new ServiceDetails { ServiceId = NokiaOpeAddCardSettings.ServiceId, ConsumerKey = NokiaOpeAddCardSettings.ConsumerKey, ConsumerSecret = NokiaOpeAddCardSettings.ConsumerSecret }; }
        }

        /// <summary>
        /// Gets or sets the CMCC asp token.
        /// </summary>
        /// <value>
        /// The CMCC asp token.
        /// </value>
        public string CMCC_AspToken { get; set; }

        /// <summary>
        /// Gets or sets the CMCC phone.
        /// </summary>
        /// <value>
        /// The CMCC phone.
        /// </value>
        public string CMCC_Phone { get; set; }

        /// <summary>
        /// Gets or sets the CMCC UA.
        /// </summary>
        /// <value>
        /// The CMCC UA.
        /// </value>
        public string CMCC_UA { get; set; }
        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        public string Country
        {
            // The territory is upper-cased without regard to culture, for example "gb" becomes
            // "GB". A null territory throws.
            get { return ApplicationCulture.Territory.ToUpperInvariant(); }
        }

        /// <summary>
        /// Gets the imei.
        /// </summary>
        /// <value>
        /// The imei.
        /// </value>
        public string Imei
        {
            get { return DeviceIdentifiers.Imei; }
        }

        /// <summary>
        /// Gets the imsi.
        /// </summary>
        /// <value>
        /// The imsi.
        /// </value>
        public string Imsi
        {
            get { return DeviceIdentifiers.Imsi; }
        }

        /// <summary>
        /// Gets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language
        {
            get { return ApplicationCulture.Language; }
        }
        /// <summary>
        /// Gets the MCC.
        /// </summary>
        /// <value>
        /// The MCC.
        /// </value>
        public string Mcc
        {
            get { return DeviceIdentifiers.Mcc; }
        }

        /// <summary>
        /// Gets the MNC.
        /// </summary>
        /// <value>
        /// The MNC.
        /// </value>
        public string Mnc
        {
            get { return DeviceIdentifiers.Mnc; }
        }

        /// <summary>
        /// Gets the network MCC.
        /// </summary>
        /// <value>
        /// The network MCC.
        /// </value>
        public string NetworkMcc
        {
            get { return DeviceIdentifiers.NetworkMcc; }
        }

        /// <summary>
        /// Gets the network MNC.
        /// </summary>
        /// <value>
        /// The network MNC.
        /// </value>
        public string NetworkMnc
        {
            get { return DeviceIdentifiers.NetworkMnc; }
        }

        /// <summary>
        /// Gets the environment.
        /// </summary>
        /// <value>
        /// The environment.
        /// </value>
        public OpeEnvironment OpeEnvironment
        {
            // The parse happens on every read. How an unknown environment name behaves depends on
            // EnumExtensions.Parse.
            get { return EnumExtensions.Parse<OpeEnvironment>(NokiaOpeSettings.Environment); }
        }

        /// <summary>
        /// Gets or sets the service identifier.
        /// </summary>
        /// <value>
        /// The service identifier.
        /// </value>
        public string ServiceId
        {
            get { return NokiaOpeSettings.ServiceId; }
        }

        /// <summary>
        /// Gets the support URL.
        /// </summary>
        /// <value>
        /// The support URL.
        /// </value>
        public string SupportUrl
        {
            get { return NokiaAccountSettings.SupportUrl; }
        }

        /// <summary>
        /// Gets or sets the variant.
        /// </summary>
        /// <value>
        /// The variant.
        /// </value>
        public string Variant { get; set; }
    }
}
