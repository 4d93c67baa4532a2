/*
 * Holds one page of payment records and its paging figures as read from or written to XML. The
 * start index, page size, total count and details flag are nullable values. Each is paired with a
 * hidden string attribute that converts through XmlExtensions, while the date bounds stay unparsed
 * strings. The records themselves are NpsPayment objects laid out as repeated elements, with a
 * Service element alongside.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [System.Xml.Serialization.XmlRootAttribute]
    public class Payments
    {
        /// <summary>
        /// Stays null when the startingIndex attribute is absent, since XmlSerializer calls the
        /// string setter only for attributes it finds.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int? StartingIndex { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("startingIndex")]
        [Browsable(false)]
        public string StartingIndexString
        {
            get
            {
                return StartingIndex.ToXmlString();
            }

            set
            {
                // Guarded so that a null assignment keeps the earlier value. Otherwise the text,
                // for example startingIndex="20", is handed as "20" to XmlExtensions.ToInt32 and
                // the result is stored.
                if (value != null)
                {
                    StartingIndex = XmlExtensions.ToInt32(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int? MaximumResultCount { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("maximumResultCount")]
        [Browsable(false)]
        public string MaximumResultCountString
        {
            get
            {
                return MaximumResultCount.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    MaximumResultCount = XmlExtensions.ToInt32(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int? TotalResultCount { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("totalResultCount")]
        [Browsable(false)]
        public string TotalResultCountString
        {
            get
            {
                return TotalResultCount.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    TotalResultCount = XmlExtensions.ToInt32(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool? ProvideDetails { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("provideDetails")]
        [Browsable(false)]
        public string ProvideDetailsString
        {
            get
            {
                return ProvideDetails.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    ProvideDetails = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Kept as the raw attribute text: no date parsing happens here, unlike the numeric paging
        /// attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("startingDate")]
        public string StartingDate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("endingDate")]
        public string EndingDate { get; set; }

        /// <summary>
        /// With XmlElement rather than XmlArray, each NpsPayment is written as its own Payment
        /// element directly inside Payments, with no wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Payment", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsPayment> PaymentList { get; set; }

        [System.Xml.Serialization.XmlElementAttribute]
        public Service Service { get; set; }
    }
}
