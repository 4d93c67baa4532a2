/*
 * Wraps a single Binary child element for XML serialization.
 */
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class PurchaseTicketInformation
    {
        [XmlElement]
        public Binary Binary { get; set; }
    }
}
