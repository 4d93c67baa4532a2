/*
 * Maps a purchase session to XML attributes. Each nullable enum, Boolean, DateTime or int property
 * is marked XmlIgnore and carried by a hidden string property that converts it with the Utilities
 * extension methods. XmlSerializer calls a proxy setter only when its attribute is present, so an
 * absent attribute leaves the typed property null. Id is the only plain string attribute.
 */
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.ComponentModel;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot("PurchaseSession")]
    public class PurchaseSession
    {
        /// <summary>
        /// Result reaches the XML only through ResultString below.
        /// </summary>
        [XmlIgnore]
        public PurchaseSessionResult? Result { get; set; }

        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get { return Result != null ? Result.StringValueOf() : null; }
            set { if (value != null) Result = value.EnumValueOf<PurchaseSessionResult>(); }
        }

        [XmlIgnore]
        public Boolean? Create { get; set; }

        /// <summary>
        /// On write the text comes from ToXmlString; on read it is parsed by ToBoolean. The setter
        /// skips null, so Create keeps its prior value in that case.
        /// </summary>
        [XmlAttribute("create")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string CreateString
        {
            get { return Create.ToXmlString(); }
            set { if (value != null) Create = value.ToBoolean(); }
        }
        
        [XmlIgnore]
        public Boolean? PasswordAsked { get; set; }

        [XmlAttribute("passwordAsked")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string PasswordAskedString
        {
            get { return PasswordAsked.ToXmlString(); }
            set { if (value != null) PasswordAsked = value.ToBoolean(); }
        }

        [XmlAttribute("id")]
        public string Id { get; set; } 
    
        [XmlIgnore]
        public DateTime? CreationTime { get; set; } 

        /// <summary>
        /// The attribute text is parsed with ToDateTime. The same write and read pairing serves
        /// every Boolean, DateTime and int proxy in this class.
        /// </summary>
        [XmlAttribute("creationTime")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string CreationTimeString
        {
            get { return CreationTime.ToXmlString(); }
            set { if (value != null) CreationTime = value.ToDateTime(); }
        }
        
        [XmlIgnore]
        public int? Timeout { get; set; }

        [XmlAttribute("timeout")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string TimeoutString
        {
            get { return Timeout.ToXmlString(); }
            set { if (value != null) Timeout = value.ToInt32(); }
        }
        
        [XmlIgnore]
        public int? TokenStrictTimeout { get; set; }

        [XmlAttribute("tokenStrictTimeout")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string TokenStrictTimeoutString
        {
            get { return TokenStrictTimeout.ToXmlString(); }
            set { if (value != null) TokenStrictTimeout = value.ToInt32(); }
        }

        [XmlIgnore]
        public int? ManualAuthTimeout { get; set; }

        /// <summary>
        /// The XML name manualAuthenticationTimeout differs from the property name. Renaming the
        /// property leaves the XML unchanged, while renaming the attribute string changes which
        /// attribute is matched.
        /// </summary>
        [XmlAttribute("manualAuthenticationTimeout")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ManualAuthTimeoutString
        {
            get { return ManualAuthTimeout.ToXmlString(); }
            set { if (value != null) ManualAuthTimeout = value.ToInt32(); }
        }
    }
}
