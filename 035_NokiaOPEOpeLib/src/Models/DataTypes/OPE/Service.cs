/*
 * Maps a service reference to XML. Id and ssoId are plain attributes, and the result attribute is
 * converted to and from a nullable ServiceResult through a hidden string property.
 */
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class Service
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Serialized as ssoId whatever the property is called.
        /// </summary>
        [XmlAttribute("ssoId")]
        public string SSO_Id { get; set; }
 
        [XmlIgnore]
        public ServiceResult? Result { get; set; }

        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get { return Result != null ? Result.StringValueOf() : null; }
            set { if (value != null) Result = value.EnumValueOf<ServiceResult>(); }
        }
    }
}
