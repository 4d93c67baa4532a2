/*
 * Carries one card security code as the cardSecurityCode attribute.
 */
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class StoredInstrumentVerification
    {
        [XmlAttribute("cardSecurityCode")]
        public string CardSecurityCode { get; set; }
    } 
}
