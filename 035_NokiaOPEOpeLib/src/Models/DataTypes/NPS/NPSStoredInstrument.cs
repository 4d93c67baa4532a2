using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;StoredInstrument&gt; element
    /// </summary>
    [XmlRoot("StoredInstrument", Namespace = "http://payment.ovi.com/nps")]
    public class NpsStoredInstrument {
        /// <summary>
        /// Gets or sets the result of the payment
        /// </summary>
        [XmlIgnore]
        public PaymentInstrumentResult? Result {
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
            // Result, Type and Category each pair a nullable enum hidden from XmlSerializer with a
            // string property that carries the attribute; null enums produce no attribute.
            get {
                return this.Result.HasValue ? XmlExtensions.StringValueOf(this.Result) : null;
            }
            set {
                // A null string is skipped, so a missing result attribute keeps the previous
                // Result.
                if (value != null) {
                    this.Result = (PaymentInstrumentResult)XmlExtensions.EnumValueOf<PaymentInstrumentResult>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the id of the payment instrument
        /// </summary>
        [XmlAttribute("id")]
        public String Id {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets type
        /// </summary>
        [XmlIgnore]
        public PaymentMethodType?
            Type {
                get;
                set;
            }

        /// <summary>
        /// Gets or Sets Type as a StringValue
        /// </summary>
        [XmlAttribute("type")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String TypeString {
            // Type is written only when set; otherwise the type attribute is omitted.
            get {
                return this.Type.HasValue ? XmlExtensions.StringValueOf(this.Type) : null;
            }
            set {
                if (value != null) {
                    this.Type = (PaymentMethodType)XmlExtensions.EnumValueOf<PaymentMethodType>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets category
        /// </summary>
        [XmlIgnore]
        public PaymentMethodCategory?
            Category {
                get;
                set;
            }
        /// <summary>
        /// Gets or Sets Category as a StringValue
        /// </summary>
        [XmlAttribute("category")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String CategoryString {
            // Category follows the same pattern: unset means no category attribute in the output.
            get {
                return this.Category.HasValue ? XmlExtensions.StringValueOf(this.Category) : null;
            }
            set {
                if (value != null) {
                    this.Category = (PaymentMethodCategory)XmlExtensions.EnumValueOf<PaymentMethodCategory>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets expiration date
        /// </summary>
        [XmlAttribute("expirationDate")]
        public String ExpirationDate {
            // The expiration date is kept as the raw attribute text; no date parsing happens here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets detail
        /// </summary>
        [XmlAttribute("detail")]
        public String Detail {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ownerName
        /// </summary>
        [XmlAttribute("ownerName")]
        public String OwnerName {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets currency
        /// </summary>
        [XmlAttribute("currency")]
        public CurrencyCode Currency {
            // Currency and Balance are non-nullable, so they are always written and default to the
            // enum's zero value and 0 when the attribute is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets balance
        /// </summary>
        [XmlAttribute("balance")]
        public Decimal Balance {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the address
        /// </summary>
        [XmlElement("Address", Namespace = "http://payment.ovi.com/nps")]
        public NpsAddress Address {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the verification
        /// </summary>
        [XmlElement("Verification", Namespace = "http://payment.ovi.com/nps")]
        public NpsStoredInstrumentVerification Verification {
            // This is the stored-instrument Verification type carrying a card security code,
            // distinct from NpsVerification used by NpsTransaction for polling.
            get;
            set;
        }
    }
}
