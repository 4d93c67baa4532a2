using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// Model containing the list of mobile networks and the SIM card operator name.
    /// </summary>
    [XmlRoot("MobileNetworks", Namespace = "http://payment.example/nps")]
    public class NpsMobileNetworks
    {
        /// <summary>
        /// Initializer, needed for web service usage.
        /// </summary>
        public NpsMobileNetworks()
        {
            // The list starts empty, so a MobileNetworks element with no MobileNetwork children
            // still gives a non-null list, and callers can add networks without creating it first.
            MobileNetworkList = new List<NpsMobileNetwork>();
        }

        /// <summary>
        /// List of mobile networks.
        /// </summary>
        [XmlElement("MobileNetwork", Namespace = "http://payment.example/nps")]
        public List<NpsMobileNetwork> MobileNetworkList { get; set; }

        /// <summary>
        /// Gets or sets name of SIM card operator.
        /// </summary>
        [XmlAttribute("spnOperatorName")]
        public string SpnOperatorName { get; set; }
    }
}
