/*
 * Input for deleting a stored payment instrument, identified by the id serialized as an attribute.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class DeleteCardRequestParams : RequestParams
    {
        [XmlAttribute("instrumentId")]
        public string InstrumentId { get; set; }
    }
}
