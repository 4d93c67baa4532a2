using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciPage
    /// </summary>
    [XmlRoot("Page", Namespace="http://payment.ovi.com/catalog")]
    public class SciPage
    {
        /// <summary>
        /// Description
        /// </summary>
        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// Source
        /// </summary>
        [XmlAttribute("src")]
        public string Source { get; set; }
    }
}
