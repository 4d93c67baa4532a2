using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// ExcludeFilters element contains a list of Filter elements representing a Boolean AND
    /// expression. If all Filters apply to an item, then the item is classified as excluded.
    /// </para>
    /// </summary>
    [XmlRoot("ExcludeFilters", Namespace = "http://payment.example/nps")]
    public class NpsExcludeFilters
    {
        /// <summary>
        /// <para>
        /// Gets or sets a list of Filter elements representing a Boolean AND expression. If all
        /// Filters apply to an item, then the item is classified as excluded.
        /// </para>
        /// </summary>
        [XmlArray(Namespace = "http://payment.example/nps")]
        [XmlArrayItem("Filter", Namespace = "http://payment.example/nps")]
        public List<NpsFilter> ExcludeFilter { get; set; }
    }
}
