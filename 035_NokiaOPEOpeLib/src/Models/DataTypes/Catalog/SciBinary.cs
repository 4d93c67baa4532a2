using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciBinary
    /// </summary>
    [XmlRoot("Binary", Namespace="http://payment.ovi.com/catalog")]
    public class SciBinary
    {
        /// <summary>
        /// Value
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
