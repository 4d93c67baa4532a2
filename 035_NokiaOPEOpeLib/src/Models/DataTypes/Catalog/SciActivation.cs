using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciActivation
    /// </summary>
    [XmlRoot("Activation", Namespace="http://payment.ovi.com/catalog")]
    public class SciActivation
    {
        /// <summary>
        /// Code value
        /// </summary>
        [XmlAttribute("code")]
        public string Code { get; set; }

        /// <summary>
        /// Description value
        /// </summary>
        [XmlAttribute("description")]
        public string Description { get; set; }
    }
}
