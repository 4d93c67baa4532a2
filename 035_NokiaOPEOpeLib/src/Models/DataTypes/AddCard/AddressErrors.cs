using System.Collections.Generic;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses info about all the address errors in the 
    /// validCardErrors and cardErrors parts of the CardPaymentMethod response.
    /// </summary>
    [XmlRoot]
    public class AddressErrors
    {
        /// <summary>
        /// List of address errors sent from server
        /// </summary>
        [XmlElement("AddressError")]
        public List<Error> AddressErrorList { get; set; }
    }
}
