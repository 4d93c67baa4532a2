using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the configurationData element of the CardPaymentMethod response.
    /// </summary>
    [XmlRoot]
    public class ConfigurationData
    {
        /// <summary>
        /// The currentMonth attribute of the configurationData element.
        /// </summary>
        [XmlAttribute("currentMonth")]
        public String CurrentMonth { get; set; }

        /// <summary>
        /// The currentYear attribute of the configurationData element.
        /// </summary>
        [XmlAttribute("currentYear")]
        public String CurrentYear { get; set; }

        /// <summary>
        /// Whether a billing address is required.
        /// </summary>
        [XmlIgnore]
        public Boolean? BillingAddressRequired { get; set; }

        /// <summary>
        /// The billingAddressRequired attribute of the configurationData element.
        /// </summary>
        [XmlAttribute("billingAddressRequired"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String BillingAddressRequiredString
        {
            // This formats the value with bool.ToString, giving "True" or "False".
            // BuyerAddressRequiredString uses ToXmlString instead, so the two flags may be written
            // differently.
            get { return BillingAddressRequired == null ? null : BillingAddressRequired.ToString(); }
            // Boolean.Parse ignores case, but it throws FormatException on anything other than
            // true or false.
            set { if (value != null) { BillingAddressRequired = Boolean.Parse(value); } }
        }

        /// <summary>
        /// Whether a buyer address is required.
        /// </summary>
        [XmlIgnore]
        public Boolean? BuyerAddressRequired { get; set; }

        /// <summary>
        /// The buyerAddressRequired attribute of the configurationData element.
        /// </summary>
        [XmlAttribute("buyerAddressRequired"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String BuyerAddressRequiredString
        {
            get { return BuyerAddressRequired.ToXmlString(); }
            // A missing attribute leaves BuyerAddressRequired unchanged.
            set { if (value != null) { BuyerAddressRequired = value.ToBoolean(); } }
        }

        /// <summary>
        /// Country is ignored by the serializer. It travels through CountryString as the country
        /// attribute.
        /// </summary>
        [XmlIgnore]
        public CountryCode? Country { get; set; }

        /// <summary>
        /// A null Country leaves out the attribute, and a null incoming string leaves Country
        /// unchanged.
        /// </summary>
        [XmlAttribute("country"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String CountryString
        {
            get { return Country.HasValue ? Country.Value.StringValueOf() : null; }
            set { if (value != null) { Country = value.EnumValueOf<CountryCode>(); } }
        }

        /// <summary>
        /// The states element of the configurationData element.
        /// </summary>
        [XmlElement]
        public States States { get; set; }
    }

}
