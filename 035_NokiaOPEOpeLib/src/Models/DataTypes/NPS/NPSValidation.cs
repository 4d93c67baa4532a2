using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Validation&gt; element as defined in the NPS API
    /// </summary>
    [XmlRoot("Validation", Namespace = "http://payment.ovi.com/nps")]
    public class NpsValidation {
        /// <summary>
        /// Gets or sets RequiresCSC
        /// </summary>
        [XmlIgnore]
        public Boolean? RequiresCSC { get; set; }

        /// <summary>
        /// Gets or Sets RequiresCSC as a StringValue
        /// </summary>
        [XmlAttribute("requiresCsc")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresCSCString {
            // Each Requires flag round-trips through XmlExtensions; an unset flag yields no
            // attribute.
            get {
                return XmlExtensions.ToXmlString(this.RequiresCSC);
            }
            set {
                // A null string skips conversion so a missing attribute keeps the previous
                // RequiresCSC.
                if (value != null) {
                    this.RequiresCSC = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets RequiresIssueNumber
        /// </summary> 
        [XmlIgnore]
        public Boolean? RequiresIssueNumber {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets RequiresIssueNumber as a StringValue
        /// </summary>
        [XmlAttribute("requiresIssueNumber")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresIssueNumberString {
            // Unset means the requiresIssueNumber attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.RequiresIssueNumber);
            }
            set {
                // A missing attribute leaves RequiresIssueNumber as it was.
                if (value != null) {
                    this.RequiresIssueNumber = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets RequiresExpirationDate
        /// </summary>
        [XmlIgnore]
        public Boolean? RequiresExpirationDate {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets RequiresExpirationDate as a StringValue
        /// </summary>
        [XmlAttribute("requiresExpirationDate")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresExpirationDateString {
            // Unset means the requiresExpirationDate attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.RequiresExpirationDate);
            }
            set {
                // A missing attribute leaves RequiresExpirationDate as it was.
                if (value != null) {
                    this.RequiresExpirationDate = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets RequiresStartDate
        /// </summary>
        [XmlIgnore]
        public Boolean? RequiresStartDate {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets RequiresStartDate as a StringValue
        /// </summary>
        [XmlAttribute("requiresStartDate")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresStartDateString {
            // Unset means the requiresStartDate attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.RequiresStartDate);
            }
            set {
                // A missing attribute leaves RequiresStartDate as it was.
                if (value != null) {
                    this.RequiresStartDate = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets CardNumberPattern
        /// </summary>
        [XmlAttribute("cardNumberPattern")]
        public String CardNumberPattern {
            // CardNumberPattern and IssuerMatchPattern are kept as raw text; nothing in this class
            // compiles or applies them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IssuerMatchPattern
        /// </summary>
        [XmlAttribute("issuerMatchPattern")]
        public String IssuerMatchPattern {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets CardValidationMode
        /// </summary>
        [XmlIgnore]
        public CardValidationMode?
            CardValidationMode {
                get;
                set;
            }

        /// <summary>
        /// Gets or Sets CardValidationMode as a StringValue
        /// </summary>
        [XmlAttribute("cardValidationMode")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String CardValidationModeString {
            // CardValidationMode is written only when set; otherwise the attribute is omitted.
            get {
                return this.CardValidationMode.HasValue ?
                    XmlExtensions.StringValueOf(this.CardValidationMode) : null;
            }
            set {
                // A null string leaves CardValidationMode unchanged.
                if (value != null) {
                    this.CardValidationMode = (CardValidationMode)XmlExtensions.EnumValueOf<CardValidationMode>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets CSC
        /// </summary>
        [XmlElement("Csc", Namespace = "http://payment.ovi.com/nps")]
        public NpsCardCode CSC {
            // CSC and IssueNo share the NpsCardCode type but map to separate Csc and IssueNo child
            // elements, each null when absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IssueNo
        /// </summary>
        [XmlElement("IssueNo", Namespace = "http://payment.ovi.com/nps")]
        public NpsCardCode IssueNo {
            get;
            set;
        }
    }
}
