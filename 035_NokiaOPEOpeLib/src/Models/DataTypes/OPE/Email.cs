using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// OPE Email data type.
    /// <para>The email element contains the parameters and information related to email confirmation or basic
    /// email communication for the account onboarding. If the sendConfirmation attribute is set to true
    /// then an email confirm message should be sent to the specified email.</para>
    /// </summary>
    [XmlRootAttribute]
    public class Email
    {
        /// <summary>
        /// If true, email confirmation is requested; otherwise not.
        /// </summary>
        [XmlIgnore]
        public bool? SendConfirmation { get; set; }

        /// <summary>
        /// String value of the SendConfirmation property.
        /// </summary>
        [XmlAttribute("sendConfirmation")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string SendConfirmationString
        {
            // A null SendConfirmation leaves the sendConfirmation attribute out, which is distinct
            // from sending false.
            get  {return this.SendConfirmation.ToXmlString();  }
            set
            {
                // A missing attribute leaves SendConfirmation null, and a null assignment never
                // clears a value already held.
                if (value != null)
                    SendConfirmation = value.ToBoolean();
            }
        }

        /// <summary>
        /// Email address.
        /// </summary>
        [XmlAttribute("address")]
        public string Address { get; set; }

        /// <summary>
        /// Email type.
        /// </summary>
        [XmlIgnore]
        public EmailType? Type { get; set; }

        /// <summary>
        /// <seealso cref="Type"/>
        /// </summary>
        [XmlAttributeAttribute("type")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string TypeString
        {
            // A null Type gives null, so no type attribute is written.
            get
            {
                if (!Type.HasValue) return null;
                return Type.Value.StringValueOf();
            }
            // Null is ignored; other text is parsed with EnumValueOf into EmailType.
            set
            {
                if (value != null)
                    Type = value.EnumValueOf<EmailType>();
            }
        }

        /// <summary>
        /// If true, the email address may be assiocated with a user account.
        /// </summary>
        [XmlIgnore]
        public bool? Store { get; set; }

        /// <summary>
        /// String representation of the Store property.
        /// </summary>
        [XmlAttribute("store")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string StoreString
        {
            // A null Store leaves the store attribute out of the XML.
            get  {return this.Store.ToXmlString();  }
            set
            {
                // Null is ignored, so Store cannot be reset to null through this setter.
                if (value != null)
                    Store = value.ToBoolean();
            }
        }

        /// <summary>
        /// Result of the email validation.
        /// </summary>
        [XmlIgnore]
        public EmailResult? Result { get; set; }

        /// <summary>
        /// String representation of the Result property.
        /// </summary>
        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            // With no Result, null keeps the result attribute out of the XML.
            get
            {
                if (!Result.HasValue) return null;
                return Result.Value.StringValueOf();
            }
            // Null leaves Result as it was; other text is parsed into EmailResult.
            set
            {
                if (value != null)
                    Result = value.EnumValueOf<EmailResult>();
            }
        }
    }
}
