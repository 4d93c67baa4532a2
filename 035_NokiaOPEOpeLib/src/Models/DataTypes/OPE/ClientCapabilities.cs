using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// OPE ClientCapabilities data type is element indicating client side capabilities.
    /// </summary>
    [XmlRootAttribute]
    public class ClientCapabilities
    {
        /// <summary>
        /// If true, indicates that the WBP supports forced authentication.
        /// </summary>
        [XmlIgnore]
        public bool? ForcedAuthenticationSupported { get; set; }

        /// <summary>
        /// String representation of ForcedAuthenticationSupported property.
        /// </summary>
        [XmlAttribute("forcedAuthenticationSupported")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string ForcedAuthenticationSupportedString
        {
            // A null value gives a null string, so the forcedAuthenticationSupported attribute is
            // written only when the value has been set.
            get { return this.ForcedAuthenticationSupported.ToXmlString(); }
            set
            {
                // A missing attribute leaves ForcedAuthenticationSupported null, which is distinct
                // from an explicit false.
                if (value != null)
                    ForcedAuthenticationSupported = value.ToBoolean();
            }
        }

    }
}
