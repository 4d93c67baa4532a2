using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// OPE Customer data type.
    /// </summary>
    [XmlRootAttribute]
    public class Customer
    {
        /// <summary>
        /// Operator id.
        /// </summary>
        [XmlAttributeAttribute("operatorId")]
        public string OperatorId { get; set; }
    }
}
