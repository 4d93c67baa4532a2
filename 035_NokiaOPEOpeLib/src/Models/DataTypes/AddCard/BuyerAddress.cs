using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the buyerAddress element of the
    /// CardPaymentMethod request.
    /// </summary>
    [XmlRoot]
    public class BuyerAddress
    {
        /// <summary>
        /// The taxId attribute of the buyerAddress element.
        /// </summary>
        [XmlAttribute("taxId")]
        public String TaxId { get; set; }

        /// <summary>
        /// The country code of the buyerAddress element.
        /// </summary>
        [XmlIgnore]
        public CountryCode? Country { get; set; }
            
        /// <summary>
        /// The string value of the country of the buyerAddress element.
        /// </summary>
        [XmlAttribute("country"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String CountryString
        {
            // A null Country leaves out the country attribute, and a null incoming string leaves
            // Country unchanged.
            get { return Country.HasValue ? Country.Value.StringValueOf() : null; }
            set { if (value != null) { Country = value.EnumValueOf<CountryCode>(); } }
        }

        /// <summary>
        /// The State (NOT province) of the buyerAddress element using ISO 3166-2 format.
        /// </summary>
        [XmlAttribute("state")]
        public String State { get; set; }

        /// <summary>
        /// The first line of the buyer's address
        /// </summary>
        [XmlAttribute("line1")]
        public String Line1 { get; set; }

        /// <summary>
        /// The second line of the buyer's address
        /// </summary>
        [XmlAttribute("line2")]
        public String Line2 { get; set; }

        /// <summary>
        /// The city of the buyer's address
        /// </summary>
        [XmlAttribute("city")]
        public String City { get; set; }

        /// <summary>
        /// The post code of the buyer's address 
        /// </summary>
        [XmlAttribute("postCode")]
        public String PostCode { get; set; }

        /// <summary>
        /// City and State are always cleared first, so any code that is not 9 characters long
        /// returns true with both fields empty. Valid() then fails on those empty fields. PostCode
        /// must not be null.
        /// </summary>
        public bool PostCodeMatched()
        {
            City = string.Empty;
            State = string.Empty;

            // only a complete brazilian post code has 9 characters
            if (PostCode.Length == 9)
            {
                // Only the first 5 characters are used for the lookup, and it is always done as
                // Brazil. For example, a 9-character code "12345-678" is looked up as "12345".
                var cityStates = CardUtilities.MatchZipCode(CountryCode.BR, PostCode.Substring(0, 5));

                if (!cityStates.Any())
                {
                    // When nothing is found, City and State stay empty from the clearing above.
                    return false;
                }

                var cityState = cityStates[0];
                City = cityState.City;
                State = cityState.State;
            }

            return true;
        }

        /// <summary>
        /// Line2 and TaxId are never required. An address whose post code lookup failed is invalid,
        /// because City and State were left empty.
        /// </summary>
        public bool Valid()
        {
            return !string.IsNullOrEmpty(Line1) && !string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(State) && !string.IsNullOrEmpty(PostCode);
        }
    }
}
