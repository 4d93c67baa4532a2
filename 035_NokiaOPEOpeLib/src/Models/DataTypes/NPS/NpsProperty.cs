namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Xml.Serialization;

    /// <summary>
    /// The Property message is a container for various product related information 
    /// such as Terms and Conditions, pricing, service provider, or subscription.
    /// </summary>
    [XmlRoot("Property", Namespace = "http://payment.ovi.com/nps")]
    public class NpsProperty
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
