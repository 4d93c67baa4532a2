/*
 * Builds the XML body of an add-card request. The parameterized constructor first runs
 * CheckParameters, which throws OpeException when session settings or card fields are missing.
 * Only then does it fill Service, RequestId, Locale, Device and Card from the session data and
 * request parameters. Locale and Device come from the session's add-card customer information when
 * it carries them; otherwise they are assembled from settings and device properties. XmlSerializer
 * then writes the properties as attributes and child elements.
 */
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.RequestInfo;
using Nokia.OPE.OpeLib.Utilities;
using Card = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.Card;
using Locale = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.Locale;
using MobileNetwork = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.MobileNetwork;
using Service = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.Service;
using Device = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.Device;

namespace Nokia.OPE.OpeLib.Models
{
    [XmlRoot(Namespace = "http://www.payment.example/dcommacapi")]
    public class AddCardRequest
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Objects made through it have
        /// every property null and skip all validation.
        /// </summary>
        public AddCardRequest()
        {
        }

        /// <summary>
        /// CheckParameters has to run first. The lines after it read sessionData.OpeSettings and
        /// reqParams.Card without further checks, and it throws before any property is set.
        /// </summary>
        public AddCardRequest(SessionData sessionData, AddCardRequestParams reqParams)
        {
            CheckParameters(sessionData, reqParams);

            // Takes the add-card service id whenever AddCardServiceDetails is present, even if
            // that id is empty. Otherwise it falls back to the general ServiceId, which
            // CheckParameters has confirmed is non-empty.
            Service = new Service
            {
                Id = sessionData.OpeSettings.AddCardServiceDetails != null ? sessionData.OpeSettings.AddCardServiceDetails.ServiceId : sessionData.OpeSettings.ServiceId
            };

            // An empty RequestId leaves the property null, and XmlSerializer leaves out the
            // requestId attribute for a null string.
            if (reqParams != null && !string.IsNullOrEmpty(reqParams.RequestId))
            {
                RequestId = reqParams.RequestId;
            }

            CreateLocale(sessionData);

            CreateDevice(sessionData);

            if (reqParams != null)
            {
                Card = reqParams.Card;
            }
        }

        [XmlElement]
        public Card Card { get; set; }

        [XmlElement]
        public Device Device { get; set; }

        [XmlElement]
        public Locale Locale { get; set; }

        [XmlElement]
        public MobileNetwork MobileNetwork { get; set; }

        [XmlAttribute("requestId")]
        public string RequestId { get; set; }

        [XmlElement]
        public Service Service { get; set; }

        /// <summary>
        /// Stops at the first failing check, in this order: session, service id, country and
        /// language, parameters, card, card fields. Only presence is tested, so a value such as a
        /// non-numeric month passes here.
        /// </summary>
        private void CheckParameters(SessionData sessionData, AddCardRequestParams reqParams)
        {
            if (sessionData == null)
            {
                throw new OpeException("Unable to create the AddCardRequest. SessionData is null.");
            }

            if (sessionData == null || string.IsNullOrEmpty(sessionData.OpeSettings.ServiceId))
            {
                throw new OpeException("Unable to create the Service element. OpeServiceId is missing from the SessionData.");
            }

            // Both are required even when the customer information already supplies a Locale,
            // because this check runs before CreateLocale chooses its source.
            if (string.IsNullOrEmpty(sessionData.OpeSettings.Country) || string.IsNullOrEmpty(sessionData.OpeSettings.Language))
            {
                throw new OpeException("Cannot create the Locale element. Both language and country are required.");
            }

            if (reqParams == null)
            {
                throw new OpeException("Unable to create the AddCardRequest. No request parameters were sent.");
            }

            if (reqParams.Card == null)
            {
                throw new OpeException("Unable to create the Card element. Card parameter sent is null.");
            }

            if (string.IsNullOrEmpty(reqParams.Card.CardHolderName) || string.IsNullOrEmpty(reqParams.Card.CardNumber) || string.IsNullOrEmpty(reqParams.Card.CSC) || string.IsNullOrEmpty(reqParams.Card.ExpirationMonth) || string.IsNullOrEmpty(reqParams.Card.ExpirationYear))
            {
                throw new OpeException("Unable to create the Card element. Holder name, number, csc and expiration date are required.");
            }
        }

        /// <summary>
        /// A Device supplied in the session's add-card customer information wins. Otherwise one is
        /// built from fixed client values and device extended properties. Model joins manufacturer
        /// and name with no separator, so manufacturer A and name B give AB.
        /// </summary>
        private void CreateDevice(SessionData sessionData)
        {
            Device = sessionData.AddCardCustomerInformation != null && sessionData.AddCardCustomerInformation.Device != null
                    ? sessionData.AddCardCustomerInformation.Device
                    : new Device
                    {
                        ClientVersion = "0.1.7",
                        DevicePlatform = "WindowsPhone",
                        HardwareVariant = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceHardwareVersion"),
                        FirmwareVersion = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceFirmwareVersion"),
                        Model = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceManufacturer") + DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceName")
                    };
        }

        private void CreateLocale(SessionData sessionData)
        {
            // The fallback parses Country case-insensitively, so a lower-case code matches the
            // same CountryCode member as its upper-case form. A value that names no member makes
            // Enum.Parse throw ArgumentException rather than OpeException.
            Locale = sessionData.AddCardCustomerInformation != null && sessionData.AddCardCustomerInformation.Locale != null
                    ? sessionData.AddCardCustomerInformation.Locale
                    : new Locale
                    {
                        Country =  (CountryCode) System.Enum.Parse(typeof(CountryCode), sessionData.OpeSettings.Country, true),
                        Language = sessionData.OpeSettings.Language
                    };
        }
    }
}
