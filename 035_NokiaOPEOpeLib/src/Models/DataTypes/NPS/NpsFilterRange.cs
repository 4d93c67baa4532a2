using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// Each filter range element shall contain both the minimum and maximum values. The range
    /// may be open if maximum is the upper limit of the scale (eg: 9999) or door open if
    /// minimum is the lower limit of the scale (eg: 0).
    /// </para>
    /// </summary>
    [XmlRoot("Range", Namespace = "http://payment.example/nps")]
    public class NpsFilterRange
    {
        /// <summary>
        /// <para>
        /// Gets or sets the maximum value of the range
        /// </para>
        /// </summary>
        [XmlAttribute("maximum")]
        public string Maximum { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the minimum value of the range.
        /// </para>
        /// </summary>
        [XmlAttribute("minimum")]
        public string Minimum { get; set; }
    }
}
