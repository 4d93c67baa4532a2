using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// Device status information
    /// </summary>
    [XmlRoot("Device", Namespace="http://payment.ovi.com/catalog")]
    public class SciDevice
    {
        /// <summary>
        /// Hardware variant of the device, that was recognized as being greater then 128 bit
        /// </summary>
        [XmlAttribute("hardwareVariant")]
        public string HardwareVariant { get; set; }

        /// <summary>
        /// Model name of the device in ROM
        /// </summary>
        [XmlAttribute("model")]
        public string Model { get; set; }

        /// <summary>
        /// Recognized as regular or extended payment profile device
        /// </summary>
        [XmlAttribute("result")]
        public DeviceResult Result { get; set; }
    }
}
