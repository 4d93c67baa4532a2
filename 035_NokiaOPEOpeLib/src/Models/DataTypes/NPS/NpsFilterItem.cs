using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The Item element contains one value of which the item field is compared with. The case
    /// depends of the filter type.
    /// </para>
    /// </summary>
    [XmlRoot("Item", Namespace = "http://payment.example/nps")]
    public class NpsFilterItem
    {
        /// <summary>
        /// <para>
        /// Gets or sets the Item value of which the item field is compared with.
        /// </para>
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
