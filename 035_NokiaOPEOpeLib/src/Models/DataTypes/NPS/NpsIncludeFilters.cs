using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// IncludeFilters element contains a list of Filter elements representing a Boolean OR
    /// expression. If at least one Filter applies to a an item, then the item is classified as
    /// included.
    /// </para>
    /// </summary>
    [XmlRoot("IncludeFilters", Namespace = "http://payment.example/nps")]
    public class NpsIncludeFilters
    {
        /// <summary>
        /// <para>
        /// Gets or sets a list of the Filter elements representing a Boolean OR expression.
        /// </para>
        /// </summary>
        [XmlArray(Namespace = "http://payment.example/nps")]
        [XmlArrayItem("Filter", Namespace = "http://payment.example/nps")]
        public List<NpsFilter> IncludeFilter { get; set; }
    }
}
