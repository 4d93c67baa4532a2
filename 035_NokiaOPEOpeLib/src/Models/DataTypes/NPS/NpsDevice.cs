using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// Device information used by NPS and OPE services. Contains Handset specific data for
    /// providing relevant information to OPE for purchase handling and charging purposes MCCMNC
    /// information is encrypted with OPE key before sending it to NPS.
    /// </para>
    /// </summary>
    [XmlRoot("Device", Namespace = "http://payment.example/nps")]
    public class NpsDevice
    {
        /// <summary>
        /// <para>
        /// Gets or sets a value indicating result of validation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public GeneralValueResult? Result { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            // Result is the typed value and this string is only its XML form. Keep the two in
            // step, because the serializer never reads or writes Result itself.
            get
            {
                // An unset Result gives null here, so XmlSerializer leaves out the result
                // attribute entirely instead of writing an empty one.
                return Result == null ? null : Result.StringValueOf();
            }
            // XmlSerializer calls this only when the result attribute is present in the XML. A
            // message without it leaves Result null.
            set
            {
                // Null is ignored rather than clearing Result, so assigning null in code keeps
                // whatever Result already held.
                if (value != null)
                {
                    // The attribute text is turned into the enum through the shared EnumValueOf
                    // helper, so the accepted spellings are the ones StringValueOf writes.
                    Result = value.EnumValueOf<GeneralValueResult>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// IMEI (international mobile equipment identity) is a code that uniquely identifies a
        /// mobile telephone. Mandatory attribute.
        /// </para>
        /// <para>
        /// Length: 15 characters
        /// </para>
        /// </summary>
        [XmlAttribute("imei")]
        public string IMEI { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value indicating the hardware variant of the device. Hardware variant is
        /// the model variant specified with a letter e.g. "A", "B" or "L". Mandatory attribute.
        /// </para>
        /// <para>
        /// Each letter indicates sub-variant of the hardware e.g. the device may only work in
        /// certain network types.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Character Length:Unbounded
        /// </para>
        /// </summary>
        [XmlAttribute("hardwareVariant")]
        public string HardwareVariant { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value indicating the firmware version of the device. Firmware version is
        /// the same as Software version TA version e.g. “V50.304.3.12.1” Mandatory attribute.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// The firmware version is required to be sent in all messages for clients over 3.0.x.
        /// Reason is that the amount of different firmware versions are growing all the time and
        /// it is harder to distinguish these versions from each other based only on hardware
        /// variant and model.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Character Length:Unbounded
        /// </para>
        /// </summary>
        [XmlAttribute("firmwareVersion")]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value identifying the device model. Phone model is the same as Product
        /// code e.g. “RM-670”. Mandatory attribute.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Character Length:Unbounded
        /// </para>
        /// </summary>
        [XmlAttribute("model")]
        public string Model { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value indicating version of the OPE library (and the OPE client
        /// packages) installed on device. OPE client version ("2.1") is the same as OPE library
        /// version on device. Mandatory attribute.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Character Length:Unbounded
        /// </para>
        /// </summary>
        [XmlAttribute("clientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value indicating that the identifier of the Application id indicates
        /// what kind of proxy application (facebook, symbian client etc) is being used.
        /// Mandatory attribute.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// Type: String e.g. "nokia.smp.360", "nokia.store.symbian_client", "proxy.blackberry"
        /// </para>
        /// <para>
        /// Max length:64 characters
        /// </para>
        /// </summary>
        [XmlAttribute("clientApplication")]
        public string ClientApplication { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the identifier of the platform e.g. Nokia S60, WebOS in which the
        /// application is based. Mandatory attribute.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// Type: String e.g. "Nokia S60", "Nokia MeeGo", "webOS"
        /// </para>
        /// <para>
        /// Max length:128 characters
        /// </para>
        /// </summary>
        [XmlAttribute("platform")]
        public string Platform { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value (public IP address [IPv4]) indicating the user's IP address
        /// allocated from his/her Mobile Internet provider. Mandatory attribute.
        /// </para>
        /// <para>
        /// Note! Client side encryption is no longer required. It may however provide better
        /// authentication/authorization security since 4.0.6. It must be encrypted, if done at
        /// all.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Max length:15 characters
        /// </para>
        /// </summary>
        [XmlAttribute("ipAddress")]
        public string IpAddress { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets a value indicating an id for the application as given from the OS.
        /// Applications shipped along the OS might contain special id for the application.
        /// Optional attribute.
        /// </para>
        /// <para>
        /// Note! With newer hardware, this is already provided by phone from the client.
        /// Therefore, proxy is not needed to transfer this attribute.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Max length:16 characters
        /// </para>
        /// </summary>
        [XmlAttribute("OSApplicationId")]
        public string OSApplicationId { get; set; }
    }
}
