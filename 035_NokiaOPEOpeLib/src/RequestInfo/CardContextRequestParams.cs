/*
 * Input for a card-context request, holding only a request id serialized as an XML attribute.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class CardContextRequestParams : RequestParams
    {
        [XmlAttribute("requestId")]
        public string RequestId { get; set; }
    }
}
