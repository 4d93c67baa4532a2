using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// This class describes the information that a customer must provide 
    /// to the system if they want to buy something.
    /// </summary>
    [XmlRoot]
    public class AddCardCustomerInformation
    {
        /// <summary>
        /// The device element, contains device specific information
        /// </summary>
        [XmlElement]
        public Device Device { get; set; }

        /// <summary>
        /// The locale element, contains customer locale information
        /// </summary>
        [XmlElement]
        public Locale Locale { get; set; }

        /// <summary>
        /// The mobileNetwork element, contains information about mobile
        /// operator
        /// </summary>
        [XmlElement]
        public MobileNetwork MobileNetwork { get; set; }
    }
}
