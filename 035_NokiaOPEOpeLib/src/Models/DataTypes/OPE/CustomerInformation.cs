using System.Collections.Generic;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Utilities;
using System;
using Microsoft.Phone.Info;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{

    /// <summary>
    /// OPE CustomerInformation data type. Prepares for sending customer information as a xml document. 
    /// </summary>
    [XmlRootAttribute]
    public class CustomerInformation
    {
        /// <summary>
        /// Result of the customer information.
        /// </summary>
        [XmlIgnore]
        public CustomerInformationResult? Result { get; set; }

        /// <summary>
        /// String representation of the Result.
        /// </summary>
        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            // The getter feeds the result attribute; with no Result, null keeps the attribute out
            // of the XML.
            get
            {
                if (!Result.HasValue) return null;
                return Result.Value.StringValueOf();
            }
            // Null is ignored, so a Result already held is kept; other text goes through
            // EnumValueOf to CustomerInformationResult.
            set
            {
                if (value != null)
                    Result = value.EnumValueOf<CustomerInformationResult>();
            }
        }

        /// <summary>
        /// Sent to the WBP as a response to customer information listener. Carries SIM subscription information.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsSubscription Subscription { get; set; }

        /// <summary>
        /// Information about device, such as its ID.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsDevice Device { get; set; }

        /// <summary>
        /// Session properties, such as extra information carried with URL (variant) or other runtime variables.
        /// </summary>
        [XmlArrayAttribute]
        [XmlArrayItem(Namespace = "http://payment.ovi.com/nps")]
        public List<NpsProperty> SessionProperties { get; set; }

        /// <summary>
        /// Current locale of the system. Sent from the OPE to the WBP.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsLocale Locale { get; set; }

        /// <summary>
        /// Network info of the device. Contains 
        /// information about mobile network codes of the home and current network.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsMobileNetworks MobileNetworks { get; set; }

        /// <summary>
        /// Customer information.
        /// </summary>
        [XmlElementAttribute]
        public Customer Customer { get; set; }

        /// <summary>
        /// Email related parameters for onboarding purposes.
        /// </summary>
        [XmlElement]
        public Email Email { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to deserialize this type.
        /// </summary>
        public CustomerInformation() {}

        /// <summary>
        /// Creates the customer information to be sent back to the WBP from the session data:
        /// locale, operator id, subscription, session properties, device and mobile networks.
        /// </summary>
        /// <param name="sessionData"></param>
        public CustomerInformation(SessionData sessionData)
        {
            // Both country and language must be non-empty, or no Locale can be built and an
            // OpeException is thrown. A null sessionData is caught before OpeSettings is
            // dereferenced.
            if (sessionData == null || String.IsNullOrEmpty(sessionData.OpeSettings.Country) || String.IsNullOrEmpty(sessionData.OpeSettings.Language))
                throw new Nokia.OPE.OpeLib.General.OpeException("Cannot create the Locale element. Both language and country are required.");
            
            Locale = new NpsLocale
            {
                Country = sessionData.OpeSettings.Country,
                Lang = sessionData.OpeSettings.Language
            };

            // An empty OperatorId still creates a Customer; only null leaves Customer out.
            if (sessionData.OperatorId != null)
            {
                Customer = new Customer
                {
                    OperatorId = sessionData.OperatorId
                };
            }
            // Subscription is sent only with a non-empty IMSI, so the Subscription element is
            // missing when there is no SIM value.
            if (!string.IsNullOrEmpty(sessionData.OpeSettings.Imsi))
            {
                Subscription = new NpsSubscription
                {
                    IMSI = sessionData.OpeSettings.Imsi
                };
            }
            // Device is always filled; SessionProperties may stay null, which leaves the whole
            // SessionProperties element out.
            CreateSessionProperties(sessionData.OpeSettings);
            CreateDevice(sessionData.OpeSettings.Imei);

            // The home network goes first and is required; without it, no MobileNetworks element
            // is sent even when the current network is known.
            if (!string.IsNullOrEmpty(sessionData.OpeSettings.Mcc) && !string.IsNullOrEmpty(sessionData.OpeSettings.Mnc))
            {
                MobileNetworks = new NpsMobileNetworks();
                MobileNetworks.MobileNetworkList.Add(new NpsMobileNetwork
                    {
                        MCC = sessionData.OpeSettings.Mcc,
                        MNC = sessionData.OpeSettings.Mnc,
                        Type = MobileNetworkRelation.Home,
                    });
                
                // The current network is added only after the home network, so list order is home
                // then current.
                if (!string.IsNullOrEmpty(sessionData.OpeSettings.NetworkMcc) && !string.IsNullOrEmpty(sessionData.OpeSettings.NetworkMnc))
                {
                    MobileNetworks.MobileNetworkList.Add(new NpsMobileNetwork
                    {
                        MCC = sessionData.OpeSettings.NetworkMcc,
                        MNC = sessionData.OpeSettings.NetworkMnc,
                        Type = MobileNetworkRelation.Current,
                    });
                }
            }
        }

        /// <summary>
        /// Creates the device information in the VO. Takes IMEI from settings if it exists,
        /// or else creates a base64 encoded ID from the DeviceUniqueId property.
        /// </summary>
        /// <param name="imei"></param>
        private void CreateDevice(string imei)
        {
            // With no IMEI, the DeviceUniqueId bytes, Base64-encoded, are sent in the IMEI field
            // instead.
            if (string.IsNullOrEmpty(imei))
            {
                //NOTE: does not actually give the IMEI but a base64 encoded value of something else.
                byte[] deviceUniqueId = (byte[])DeviceExtendedProperties.GetValue("DeviceUniqueId");
                // Convert.ToBase64String throws on null, so this depends on DeviceUniqueId
                // returning a value.
                imei = Convert.ToBase64String(deviceUniqueId);
            }

            // The client version, application and platform are fixed strings sent with every
            // request.
            this.Device = new NpsDevice
            {
                ClientVersion = "0.1.7",
                ClientApplication = "OviClientBundled",
                Platform = "WindowsPhone",
                HardwareVariant = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceHardwareVersion"),
                FirmwareVersion = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceFirmwareVersion"),
                Model = DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceManufacturer") +
                        DeviceExtendedPropertiesUtils.GetPropertyAsString("DeviceName"),
                IMEI = imei
            };
        }
        
        /// <summary>
        /// Creates the session properties for stuff that needs to be carried over various POST requests.
        /// </summary>
        /// <param name="settings"></param>
        private void CreateSessionProperties(IOpeSettings settings)
        {
            // With null settings no session properties are made, and SessionProperties stays null.
            if (settings != null)
            {
                // The "Global" variant is not sent; the match is exact and case-sensitive.
                if (settings.Variant != null && !settings.Variant.Equals("Global"))
                {
                    this.SessionProperties = new List<NpsProperty>
                    {
                        new NpsProperty
                        {
                            Name = "Variant",
                            Value = settings.Variant
                        }
                    };
                }

                // The three CMCC values are sent all together or not at all; one null among them
                // suppresses all three.
                if (settings.CMCC_UA != null && settings.CMCC_Phone != null && settings.CMCC_AspToken != null)
                {
                    // The list may already exist from the Variant step, so the values are appended
                    // after Variant rather than replacing it.
                    if (SessionProperties == null)
                        SessionProperties = new List<NpsProperty>();
                    SessionProperties.Add(new NpsProperty
                    {
                        Name = "UA",
                        Value = settings.CMCC_UA
                    });
                    SessionProperties.Add(new NpsProperty
                    {
                        Name = "Phone",
                        Value = settings.CMCC_Phone
                    });
                    SessionProperties.Add(new NpsProperty
                    {
                        Name = "AspToken",
                        Value = settings.CMCC_AspToken
                    });
                }
            }
        }
    }
}
