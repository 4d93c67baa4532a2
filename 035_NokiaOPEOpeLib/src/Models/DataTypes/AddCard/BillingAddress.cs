using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the cardBillingAddress element of the 
    /// CardPaymentMethod request.
    /// </summary>
    [XmlRoot]
    public class BillingAddress
    {
        /// <summary>
        /// The addressId attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("addressId")]
        public String AddressId { get; set; }

        /// <summary>
        /// The country code of the cardBillingAddress element.
        /// </summary>
        [XmlIgnore]
        public CountryCode? Country { get; set; }

        /// <summary>
        /// The country attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("country"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String CountryString
        {
            // This is the XML-facing form of Country. A null Country leaves out the attribute, and
            // a null incoming string leaves Country unchanged.
            get { return Country.HasValue ? Country.Value.StringValueOf() : null; }
            set { if (value != null) { Country = value.EnumValueOf<CountryCode>(); } }
        }

        /// <summary>
        /// The state attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("state")]
        public String State { get; set; }

        /// <summary>
        /// The line1 attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("line1")]
        public String Line1 { get; set; }

        /// <summary>
        /// The line2 attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("line2")]
        public String Line2 { get; set; }

        /// <summary>
        /// The city attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("city")]
        public String City { get; set; }

        /// <summary>
        /// The postCode attribute of the cardBillingAddress element.
        /// </summary>
        [XmlAttribute("postCode")]
        public String PostCode { get; set; }

        /// <summary>
        /// A flag whether this billing address was the selected billing address.
        /// </summary>
        [XmlAttribute("isSelected")]
        public Boolean IsSelected { get; set; }

        /// <summary>
        /// Engineered convenience property to allow binding to a City & State collection box widget.
        /// </summary>
        [XmlIgnore]
        public AddressCityState CityState
        {
            get
            {
                // CityState is null unless both City and State are non-empty. PostCodeMatched uses
                // that null to mean "not matched yet".
                return String.IsNullOrEmpty(City) || String.IsNullOrEmpty(State) ? null : new AddressCityState { City = City, State = State };
            }
            set
            {
                // Setting null clears City and State to empty strings, not to null. Either way the
                // getter then returns null.
                City = value == null ? string.Empty : value.City;
                State = value == null ? string.Empty : value.State;
            }
        }

        /// <summary>
        /// CityStates is never serialized. It is only filled by PostCodeMatched.
        /// </summary>
        [XmlIgnore]
        public IList<AddressCityState> CityStates { get; private set; }

        /// <summary>
        /// PostCode must not be null; its Length is read right away. The lookup is always done as a
        /// US post code, and only a 5-character code counts as complete. It returns false only when
        /// a complete code finds no city or state.
        /// </summary>
        public bool PostCodeMatched()
        {
            bool matched;
            var isFullPostCode = PostCode.Length == 5;

            // if this is the full post code and a CityState has already matched the post code
            if (CityState != null && isFullPostCode)
            {
                // then there is no update required, return matched.
                matched = true;
            }
            //if this is the full post code and we have not already matched it
            else if (CityState == null && isFullPostCode)
            {
                // On a match, the first candidate becomes the selection, and all candidates are
                // kept in CityStates.
                var cityStates = CardUtilities.MatchZipCode(CountryCode.US, PostCode);

                if (cityStates.Any())
                {
                    // update UI with new cityState collection and selection
                    CityState = cityStates[0];
                    CityStates = cityStates;

                    matched = true;
                }
                else
                {
                    matched = false;
                }
            }
            // the post code length has changed and no longer matches the CityState
            else
            {
                // so update UI with as if it is invalid
                CityState = null;
                // A code that is not 5 characters long clears any earlier selection. It still
                // returns true, so partial input is not reported as a mismatch.
                CityStates = null;

                // and return matched
                matched = true;
            }
            return matched;
        }

        public bool Valid()
        {
            // A selected saved address only needs its AddressId. A new address needs Line1, City,
            // State and PostCode. Line2 is never required.
            return IsSelected && !string.IsNullOrEmpty(AddressId)
                ||
                !string.IsNullOrEmpty(Line1) && !string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(State) && !string.IsNullOrEmpty(PostCode);
        }
    }
}
