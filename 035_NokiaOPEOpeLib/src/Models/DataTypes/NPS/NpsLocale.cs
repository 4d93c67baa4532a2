using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The locale element is always used together with the payment element. This element
    /// containes information to get the used language, country and region for the service.
    /// </para>
    /// </summary>
    [XmlRoot("Locale", Namespace = "http://payment.example/nps")]
    public class NpsLocale
    {
        /// <summary>
        /// <para>
        /// Gets or sets result of the locale operation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public LocaleResult? Result { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("result")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ResultString
        {
            // LocaleResult is carried in the result attribute through this string wrapper.
            get
            {
                // An unset Result produces no result attribute on the Locale element.
                return Result == null ? null : Result.StringValueOf();
            }
            set
            {
                // Null input is skipped, so Result keeps its previous value instead of becoming
                // null.
                if (value != null)
                {
                    // Parsing goes through EnumValueOf, the counterpart of StringValueOf used in
                    // the getter, so a value written here reads back the same.
                    Result = value.EnumValueOf<LocaleResult>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the ISO 3166-1 country code used.
        /// </para>
        /// <para>
        /// Character Length: Unbounded
        /// </para>
        /// <para>
        /// Type: String, XSD
        /// </para>
        /// </summary>
        [XmlAttribute("country")]
        public string Country { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the ISO 639-1 language code used.
        /// </para>
        /// <para>
        /// Character Length: Unbounded
        /// </para>
        /// <para>
        /// Type: String, XSD
        /// </para>
        /// </summary>
        [XmlAttribute("language")]
        public string Lang { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the region of the service paid for.
        /// </para>
        /// <para>
        /// Character Length: Unbounded
        /// </para>
        /// <para>
        /// Type: String, XSD
        /// </para>
        /// </summary>
        [XmlAttribute("region")]
        public string Region { get; set; }
    }
}
