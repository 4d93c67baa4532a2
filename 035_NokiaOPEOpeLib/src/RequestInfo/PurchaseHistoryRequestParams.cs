/*
 * Input for a purchase-history query: account and service ids, a date range, and paging through
 * StartingIndex and MaximumResultCount.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PurchaseHistoryRequestParams : RequestParams
    {
        [XmlAttribute("accountId")]
        public string AccountId { get; set; }

        /// <summary>
        /// Dates are plain strings, so XmlSerializer writes them unchanged and no date format is
        /// applied or checked here.
        /// </summary>
        [XmlAttribute("endingDate")]
        public string EndingDate { get; set; }

        [XmlAttribute("maximumResultCount")]
        public int MaximumResultCount { get; set; }

        [XmlAttribute("serviceId")]
        public string ServiceId { get; set; }

        [XmlAttribute("startingDate")]
        public string StartingDate { get; set; }

        [XmlAttribute("startingIndex")]
        public int StartingIndex { get; set; }
    }
}
