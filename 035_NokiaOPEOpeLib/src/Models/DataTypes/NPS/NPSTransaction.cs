using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Transaction&gt; element
    /// </summary>
    [XmlRoot("Transaction", Namespace = "http://payment.ovi.com/nps")]
    public class NpsTransaction {
        /// <summary>
        /// Gets or sets capture
        /// </summary>
        [XmlIgnore]
        public CaptureType?
            Capture {
                get;
                set;
            }

        /// <summary>
        /// Gets or Sets Capture as a StringValue
        /// </summary>
        [XmlAttribute("capture")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String CaptureString {
            // Capture is only serialised when set; null means no capture attribute.
            get {
                return this.Capture.HasValue ?
                    XmlExtensions.StringValueOf(this.Capture) : null;
            }
            set {
                if (value != null) {
                    this.Capture = (CaptureType)XmlExtensions.EnumValueOf<CaptureType>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets levelOf3dSecure
        /// </summary>
        [XmlAttribute("levelOf3dSecure")]
        public String LevelOf3dSecure {
            // The 3-D Secure level is kept as raw attribute text with no enum mapping.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets canBeStored
        /// </summary>
        [XmlIgnore]
        public Boolean? CanBeStored {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets CanBeStored as a StringValue
        /// </summary>
        [XmlAttribute("canBeStored")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String CanBeStoredString {
            // The boolean flags in this class go through XmlExtensions for both directions, so
            // their text form matches its conversion rules.
            get {
                return XmlExtensions.ToXmlString(this.CanBeStored);
            }
            set {
                // A null string skips conversion and leaves CanBeStored as it was.
                if (value != null) {
                    this.CanBeStored = XmlExtensions.ToBoolean(value);
                }
            }
        }


        /// <summary>
        /// Gets or sets requiresRedirection
        /// </summary>
        [XmlIgnore]
        public Boolean? RequiresRedirection {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets RequiresRedirection as a StringValue
        /// </summary>
        [XmlAttribute("requiresRedirection")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresRedirectionString {
            // This flag alone uses Convert with InvariantCulture rather than XmlExtensions, so its
            // text is the .NET form True or False.
            get {
                return (RequiresRedirection == null) ? null : Convert.ToString(
                    RequiresRedirection, System.Globalization.CultureInfo.InvariantCulture);
            }
            set {
                // Convert.ToBoolean accepts only true or false text, ignoring case; other values
                // such as 1 throw FormatException.
                if (value != null) {
                    this.RequiresRedirection =
                        Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Gets or sets requiresCardHolderName
        /// </summary>
        [XmlIgnore]
        public Boolean? RequiresCardHolderName {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets RequiresCardHolderName as a StringValue
        /// </summary>
        [XmlAttribute("requiresCardHolderName")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresCardHolderNameString {
            // Unset means the requiresCardHolderName attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.RequiresCardHolderName);
            }
            set {
                if (value != null) {
                    this.RequiresCardHolderName = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether CSC is required in the authorization call
        /// </summary>
        [XmlIgnore]
        public Boolean? AuthorizationRequiresCsc {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets AuthorizationRequiresCsc as a StringValue
        /// </summary>
        [XmlAttribute("authorizationRequiresCsc")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String AuthorizationRequiresCscString {
            // Unset means the authorizationRequiresCsc attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.AuthorizationRequiresCsc);
            }
            set {
                if (value != null) {
                    this.AuthorizationRequiresCsc = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets SupportsAuthenticationTest
        /// </summary>
        [XmlIgnore]
        public Boolean? SupportsAuthenticationTest {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets SupportsAuthenticationTest as a StringValue
        /// </summary>
        [XmlAttribute("supportsAuthenticationTest")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String SupportsAuthenticationTestString {
            // Unset means the supportsAuthenticationTest attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.SupportsAuthenticationTest);
            }
            set {
                if (value != null) {
                    this.SupportsAuthenticationTest = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets AuthenticationTestUrl
        /// </summary>
        [XmlAttribute("authenticationTestUrl")]
        public String AuthenticationTestUrl {
            // AuthenticationTestUrl is a plain string attribute, null when absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets requiresImsi
        /// </summary>
        [XmlIgnore]
        public Boolean? RequiresImsi {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets RequiresImsi as a StringValue
        /// </summary>
        [XmlAttribute("requiresImsi")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String RequiresImsiString {
            // Unset means the requiresImsi attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.RequiresImsi);
            }
            set {
                if (value != null) {
                    this.RequiresImsi = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets payerAuthentication
        /// </summary>
        [XmlIgnore]
        public PayerAuthentication?
            PayerAuthentication {
                get;
                set;
            }

        /// <summary>
        /// Gets or Sets PayerAuthentication as a StringValue
        /// </summary>
        [XmlAttribute("payerAuthentication")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String PayerAuthenticationString {
            // Comparing the nullable with null is equivalent to checking HasValue; unset yields no
            // attribute.
            get {
                return (this.PayerAuthentication != null) ? XmlExtensions.StringValueOf(this.PayerAuthentication) : null;
            }
            set {
                // A null string leaves PayerAuthentication unchanged.
                if (value != null) {
                    this.PayerAuthentication = (PayerAuthentication)XmlExtensions.EnumValueOf<PayerAuthentication>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Verification
        /// </summary>
        [XmlElement("Verification", Namespace = "http://payment.ovi.com/nps")]
        public NpsVerification Verification {
            // Verification, Confirmation, Validation and AccessPoints are child elements and stay
            // null when the element is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Confirmation
        /// </summary>
        [XmlElement("Confirmation", Namespace = "http://payment.ovi.com/nps")]
        public NpsConfirmation Confirmation {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Validation
        /// </summary>
        [XmlElement("Validation", Namespace = "http://payment.ovi.com/nps")]
        public NpsValidation Validation {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the AccessPoints
        /// </summary>
        [XmlElement("AccessPoints", Namespace = "http://payment.ovi.com/nps")]
        public NpsAccessPoints AccessPoints {
            get;
            set;
        }
    }
}
