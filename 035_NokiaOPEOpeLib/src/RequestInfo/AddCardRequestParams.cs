/*
 * Caller-supplied input for an add-card request: the card to add, carried as a child element, and
 * a request id written as an XML attribute.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class AddCardRequestParams : RequestParams
    {
        [XmlElement]
        public Card Card { get; set; }

        [XmlAttribute("requestId")]
        public string RequestId { get; set; }
    }
}
