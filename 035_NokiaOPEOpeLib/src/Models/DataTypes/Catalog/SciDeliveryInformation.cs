using System.Collections.Generic;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SCIDeliveryInformation
    /// </summary>
    [XmlRoot("DeliveryInformation", Namespace="http://payment.ovi.com/catalog")]
    public class SciDeliveryInformation
    {
        /// <summary>
        /// Binary
        /// </summary>
        [XmlElement(Namespace="http://payment.ovi.com/catalog")]
        public SciBinary Binary { get; set; }

        /// <summary>
        /// Files
        /// </summary>
        [XmlElement("File", Namespace="http://payment.ovi.com/catalog")]
        public List<SciFile> Files { get; set; }

        /// <summary>
        /// Page
        /// </summary>
        [XmlElement(Namespace="http://payment.ovi.com/catalog")]
        public SciPage Page { get; set; }

        /// <summary>
        /// Protected content locator
        /// </summary>
        [XmlElement(Namespace="http://payment.ovi.com/catalog")]
        public SciProtectedContentLocator ProtectedContentLocator { get; set; }
    }
}
