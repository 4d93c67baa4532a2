namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Xml.Serialization;

    /// <summary>
    /// A container for various product related information.
    /// </summary>
    [XmlRoot("PspSetting", Namespace = "http://payment.ovi.com/nps")]
    public class NpsPspSetting
    {

        /// <summary>
        /// Name of the property
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
        /// <summary>
        /// Value of the property
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
