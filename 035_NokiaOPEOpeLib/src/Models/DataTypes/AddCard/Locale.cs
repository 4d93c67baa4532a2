/*
 * Holds a locale answer. Language passes through as plain text, while Country and Result are typed
 * nullable enums whose hidden string twins are the only members XmlSerializer binds for those
 * attributes. On reading, the string setters parse attribute text into the enums. On writing, the
 * getters render them back, returning null when unset so the attribute is omitted.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Answer to Locale query request
    /// </summary>
    [XmlRoot]
	public class Locale
    {
        /// <summary>
        /// Language code
        /// </summary>
        [XmlAttribute("language")]
        public string Language { get; set; }

        /// <summary>
        /// Country code
        /// </summary>
        [XmlIgnore]
		public CountryCode? Country { get; set; }

        /// <summary>
        /// Country code as string
        /// </summary>
        [XmlAttribute("country")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string CountryString
        {
            get
            {
                // Returning null here, not an empty string, is what keeps an unset Country out of
                // the serialized attributes.
                if (!Country.HasValue)
                {
                    return null;
                }
                return Country.StringValueOf();
            }
            set
            {
                // A null assignment is ignored, so Country keeps its previous value instead of
                // being cleared.
                if (value != null)
                {
                    Country = value.EnumValueOf<CountryCode>();
                }
            }
        }

        /// <summary>
        /// Result value
        /// </summary>
        [XmlIgnore]
		public LocaleResult? Result { get; set; }

        /// <summary>
        /// Result value as string
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get
            {
                if (!Result.HasValue)
                {
                    return null;
                }
                return Result.StringValueOf();
            }
            set
            {
                // The Result pair follows the same rules as Country: an absent value stays absent,
                // and null input is ignored.
                if (value != null)
                {
                    Result = value.EnumValueOf<LocaleResult>();
                }
            }
        }
    }
}
