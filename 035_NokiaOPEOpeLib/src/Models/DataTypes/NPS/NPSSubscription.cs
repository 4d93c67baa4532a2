using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Subscription&gt; element
    /// </summary>
    [XmlRoot("Subscription", Namespace = "http://payment.ovi.com/nps")]
    public class NpsSubscription {
        /// <summary>
        /// Gets or sets the imsi of a subscription of a provider
        /// </summary>
        [XmlAttribute("imsi")]
        public String IMSI {
            // IMSI and EncIMSI are separate attributes; either may be absent, in which case the
            // property stays null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the encrypted imsi of a subscription of a provider
        /// </summary>
        [XmlAttribute("encImsi")]
        public String EncIMSI {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the msisdn of a subscription of a provider
        /// </summary>
        [XmlAttribute("msisdn")]
        public String MSISDN {
            // The MSISDN is kept as text so formatting such as a leading plus or zeros is not
            // lost.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the result
        /// </summary>
        [XmlIgnore]
        public GeneralValueResult? Result {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the Result as a StringValue
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String ResultString {
            // An unset Result yields null, which makes XmlSerializer omit the result attribute.
            get {
                return this.Result.HasValue ? XmlExtensions.StringValueOf(this.Result) : null;
            }
            set {
                // A null string leaves Result untouched instead of resetting it.
                if (value != null) {
                    this.Result = (GeneralValueResult)XmlExtensions.EnumValueOf<GeneralValueResult>(value);
                }
            }
        }
    }
}
