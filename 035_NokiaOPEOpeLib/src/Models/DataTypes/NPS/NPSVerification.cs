using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Verification&gt; element
    /// </summary>
    [XmlRoot("Verification", Namespace = "http://payment.ovi.com/nps")]
    public class NpsVerification {
        /// <summary>
        /// Gets or sets IsRequired
        /// </summary>
        [XmlIgnore]
        public Boolean? IsRequired {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets IsRequired as a StringValue
        /// </summary>
        [XmlAttribute("isRequired")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String IsRequiredString {
            // Unset means the isRequired attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.IsRequired);
            }
            set {
                // A missing attribute leaves IsRequired as it was.
                if (value != null) {
                    this.IsRequired = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets PollingInterval
        /// </summary>
        [XmlIgnore]
        public Int32? PollingInterval {
            get;
            set;
        }


        /// <summary>
        /// Gets or Sets PollingInterval as a StringValue
        /// </summary>
        [XmlAttribute("pollingInterval")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String PollingIntervalString {
            // PollingInterval and Timeout are whole numbers parsed by XmlExtensions; no unit
            // conversion or range check happens here.
            get {
                return XmlExtensions.ToXmlString(this.PollingInterval);
            }
            set {
                // A null string skips parsing, so a missing pollingInterval keeps the previous
                // value.
                if (value != null) {
                    this.PollingInterval = XmlExtensions.ToInt32(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets Timeout
        /// </summary>
        [XmlIgnore]
        public Int32? Timeout {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets Timeout as a StringValue
        /// </summary>
        [XmlAttribute("timeout")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String TimeoutString {
            // Unset means the timeout attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.Timeout);
            }
            set {
                // A missing timeout attribute never clears an existing Timeout.
                if (value != null) {
                    this.Timeout = XmlExtensions.ToInt32(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets DeliverInTimeout
        /// </summary>
        [XmlIgnore]
        public Boolean? DeliverInTimeout {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets DeliverInTimeout as a StringValue
        /// </summary>
        [XmlAttribute("deliverInTimeout")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String DeliverInTimeoutString {
            // Unset means the deliverInTimeout attribute is omitted.
            get {
                return XmlExtensions.ToXmlString(this.DeliverInTimeout);
            }
            set {
                // A missing attribute leaves DeliverInTimeout as it was.
                if (value != null) {
                    this.DeliverInTimeout = XmlExtensions.ToBoolean(value);
                }
            }
        }
    }
}
