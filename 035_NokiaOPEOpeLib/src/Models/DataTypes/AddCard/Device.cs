using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the device element of both CardContext and
    /// CardPaymentMethod request.
    /// </summary>
    [XmlRoot]
    public class Device
    {
        /// <summary>
        /// The Operating System element of the device element.
        /// </summary>
        [XmlAttribute("devicePlatform")]
        public string DevicePlatform { get; set; }

        /// <summary>
        /// The hardwareVariant element of the device element.
        /// </summary>
        [XmlAttribute("hardwareVariant")]
        public string HardwareVariant { get; set; }

        /// <summary>
        /// The firmwareVersion element of the device element.
        /// </summary>
        [XmlAttribute("firmwareVersion")]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// The Model element of the device element.
        /// </summary>
        [XmlAttribute("model")]
        public string Model { get; set; }

        /// <summary>
        /// The ClientVersion element of the device element.
        /// </summary>
        [XmlAttribute("clientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// The result attribute of CardContext responses device element.
        /// It is used by the server to communicate back to the client if the
        /// hardware or platform they are using will be supported in the future.
        /// </summary>
        [XmlIgnore]
        public DeviceResult? Result { get; set; }

        /// <summary>
        /// The result string value.
        /// </summary>
        [XmlAttribute("result"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String ResultString 
          {
            // Result is only filled in from responses. A client-built Device leaves it null, so
            // the result attribute is left out.
            get { return Result.HasValue ? Result.Value.StringValueOf() : null; }
            // A null incoming string leaves Result unchanged. Other values are turned into a
            // DeviceResult through EnumValueOf.
            set { if (value != null) { Result = value.EnumValueOf<DeviceResult>(); } }
        }
    }
}
