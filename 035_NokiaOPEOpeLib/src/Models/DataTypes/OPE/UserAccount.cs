/*
 * Maps one account id as the accountId attribute.
 */
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class UserAccount
    {
        [XmlAttribute("accountId")]
        public string AccountId { get; set; }
    }
}
