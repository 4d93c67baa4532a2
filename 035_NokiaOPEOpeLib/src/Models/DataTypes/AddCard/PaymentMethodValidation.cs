/*
 * Carries card validation rules. CardNoLen and IssuerMatch are kept as raw attribute text with no
 * parsing here, ValidationMode is a nullable enum serialized through the hidden
 * ValidationModeString, and CardNo is a child element. The string wrapper returns null for an
 * unset mode so XmlSerializer omits the attribute, and its setter parses attribute text into the
 * enum.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Validation of payment method
    /// </summary>
    [XmlRoot]
	public class PaymentMethodValidation
    {
        /// <summary>
        /// Len like "16,12-16"
        /// </summary>
        [XmlAttribute("cardNoLen")]
        public string CardNoLen { get; set; }

        /// <summary>
        /// Href="http://www.w3schools.com/jsref/jsref_obj_regexp.asp"
        /// </summary>
        [XmlAttribute("issuerMatch")]
        public string IssuerMatch { get; set; }

        /// <summary>
        /// Card validation mode
        /// </summary>
        [XmlIgnore]
		public CardValidationMode? ValidationMode { get; set; }

        /// <summary>
        /// Card validation mode as string
        /// </summary>
        [XmlAttribute("validationMode")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ValidationModeString
        {
            get
            {
                // An unset mode yields null rather than text, so no validationMode attribute
                // appears.
                if (!ValidationMode.HasValue)
                {
                    return null;
                }
                return ValidationMode.ToString();
            }
            set
            {
                // Null input is ignored, so ValidationMode keeps whatever it held before.
                if (value != null)
                {
                    ValidationMode = value.EnumValueOf<CardValidationMode>();
                }
            }
        }

        /// <summary>
        /// Card number
        /// </summary>
        [XmlElement]
		public CardNo CardNo { get; set; }
    }
}
