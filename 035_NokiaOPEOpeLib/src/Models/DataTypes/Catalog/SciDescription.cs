using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciDescription
    /// </summary>
    [XmlRoot("Description", Namespace="http://payment.ovi.com/catalog")]
    public class SciDescription
    {
        /// <summary>
        /// Message
        /// </summary>
        [XmlText]
        public string Message { get; set; }
    }
}
