using System.Collections.Generic;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses info about all the card errors in the 
    /// validCardErrors and cardErrors parts of the CardPaymentMethod response
    /// </summary>
    [XmlRoot]
    public class CardErrors
    {
        /// <summary>
        /// List of card errors sent from server
        /// </summary>
        [XmlElement("CardError")]
        public List<Error> CardErrorList { get; set; }
    }
}
