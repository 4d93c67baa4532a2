using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The email email element contain email adress (user@domain) of used email service.
    /// </para>
    /// </summary>
    [XmlRoot("Email", Namespace = "http://payment.example/nps")]
    public class NpsEmail
    {
        /// <summary>
        /// <para>
        /// Gets or sets the email address used.
        /// </para>
        /// <para>
        /// A string - email address.
        /// </para>
        /// <para>
        /// Character Length: Unbounded
        /// </para>
        /// <para>
        /// Type: user@domain
        /// </para>
        /// </summary>
        [XmlAttribute("address")]
        public string Address { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets result of the email validation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public GeneralValueResult? Result { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("result")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ResultString
        {
            // Same scheme as the other result mappings: Result is the typed value and this string
            // carries it in XML.
            get
            {
                // Null when no validation result is set, which keeps the result attribute out of
                // the serialized Email element.
                return Result == null ? null : Result.StringValueOf();
            }
            set
            {
                // Assigning null leaves any existing Result untouched. It does not reset it.
                if (value != null)
                {
                    Result = value.EnumValueOf<GeneralValueResult>();
                }
            }
        }
    }
}
