using System;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
using Nokia.OPE.OpeLib.RequestInfo;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models
{
    /// <summary>
    /// The class which contains all the data needed to construct an CardContext
    /// request.
    /// </summary>
    [XmlRoot(Namespace = "http://www.payment.example/dcommacapi")]
    public class CardContextRequest
    {
        #region constructors

        /// <summary>
        /// The empty constructor.
        /// </summary>
        public CardContextRequest()
        {
        }

        /// <summary>
        /// The constructor which creates a CardContext request.
        /// Creating information with the data which has been sent client-side.
        /// </summary>
        /// <param name="sessionData">Data needed to construct a CardContext request</param>
        /// <param name="reqParams">Additional request parameters</param>
        public CardContextRequest(SessionData sessionData, CardContextRequestParams reqParams)
        {
            // CheckParameters must run first. The lines after it read OpeSettings.ServiceId,
            // Country and Language without any null checks of their own.
            CheckParameters(sessionData);

            Service = new Service { Id = sessionData.OpeSettings.ServiceId };

            // When no usable request id is supplied, RequestId stays null. The XML serializer then
            // leaves out the requestId attribute.
            if (reqParams != null && !String.IsNullOrEmpty(reqParams.RequestId))
            {
                RequestId = reqParams.RequestId;
            }

            // Locale must be built after CheckParameters has run. Enum.Parse throws on a null
            // Country, and it also throws on a country that names no CountryCode member.
            CreateLocale(sessionData);
            CreateDevice(sessionData);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Check some sessionData parameters before sending the request.
        /// </summary>
        /// <param name="sessionData">Add card customer information</param>
        private void CheckParameters(SessionData sessionData)
        {
            // A null sessionData is rejected here. A null OpeSettings is not, so the next check
            // would throw NullReferenceException instead of OpeException.
            if (sessionData == null)
            {
                throw new OpeException("Unable to create the CardContextRequest. SessionData is null.");
            }

            if (String.IsNullOrEmpty(sessionData.OpeSettings.ServiceId))
            {
                throw new OpeException("Unable to create the Service element. OpeServiceId is missing from the SessionData.");
            }

            // Both values are required even if AddCardCustomerInformation.Locale is set later and
            // replaces the built locale.
            if (String.IsNullOrEmpty(sessionData.OpeSettings.Country) || String.IsNullOrEmpty(sessionData.OpeSettings.Language))
            {
                throw new OpeException("Cannot create the Locale element. Both language and country are required.");
            }
        }

        /// <summary>
        /// Create device from seesionData, or DeviceExtendedProperties
        /// </summary>
        /// <param name="sessionData">Add card customer information</param>
        private void CreateDevice(SessionData sessionData)
        {
            // A Device supplied by the caller is used exactly as given. Only when none is supplied
            // is a new one built from the phone's extended properties. Model is the manufacturer
            // and the device name joined with no separator.
            Device = (sessionData.AddCardCustomerInformation != null && (sessionData.AddCardCustomerInformation.Device != null)) ? sessionData.AddCardCustomerInformation.Device :
                       new Device
                           {
                               ClientVersion = OpeConfig.ClientVersion,
                               DevicePlatform = "WindowsPhone",
                               HardwareVariant = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceHardwareVersion"),
                               FirmwareVersion = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceFirmwareVersion"),
                               Model = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceManufacturer") + DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceName")
                           };
        }

        /// <summary>
        /// Create using sessionData or required country and language parameter
        /// </summary>
        /// <param name="sessionData">Add card customer information</param>
        private void CreateLocale(SessionData sessionData)
        {
            // Parsing ignores case, so "us" and "US" give the same CountryCode. Any other value
            // throws ArgumentException, not OpeException.
            Locale = (sessionData.AddCardCustomerInformation != null && sessionData.AddCardCustomerInformation.Locale != null) ? sessionData.AddCardCustomerInformation.Locale :
                         new Locale { Country = (CountryCode) Enum.Parse(typeof (CountryCode), sessionData.OpeSettings.Country, true), Language = sessionData.OpeSettings.Language };
        }
        
        #endregion

        #region properties

        /// <summary>
        /// The request identifier
        /// </summary>
        [XmlAttribute("requestId")]
        public String RequestId { get; set; }
        
        /// <summary>
        /// The service element of the CardContextRequest
        /// </summary>
        [XmlElement]
        public Service Service { get; set; }
        
        /// <summary>
        /// The locale element of the CardContextRequest
        /// </summary>
        [XmlElement]
        public Locale Locale { get; set; }

        /// <summary>
        /// Device element, can contain various phone specific information.
        /// </summary>
        [XmlElement]
        public Device Device { get; set; }

        /// <summary>
        /// Mobile network information if there is available 
        /// </summary>
        [XmlElement]
        public MobileNetwork MobileNetwork { get; set; }

        #endregion
    }
}
