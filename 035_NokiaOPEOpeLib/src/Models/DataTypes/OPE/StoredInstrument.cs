/*
 * Maps a stored payment instrument to XML. Plain string attributes such as id, ownerName, title
 * and the expiration dates pass through unchanged. Result, type, category, the Boolean flags and
 * version go through hidden string proxies over nullable typed properties. Address and
 * Verification become child elements. A typed property is set only when its attribute is present,
 * so null means the XML did not carry it.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class StoredInstrument
    {
        [XmlIgnore]
        public PaymentInstrumentResult? Result { get; set; }

        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get { return Result != null ? Result.StringValueOf() : null; }
            set { if (value != null) Result = value.EnumValueOf<PaymentInstrumentResult>(); }
        }

        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Type and Category are separate enums, each with its own proxy, so either may appear
        /// without the other.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodType? Type { get; set; }

        [XmlAttribute("type")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string TypeString
        {
            get { return Type != null ? Type.StringValueOf() : null; }
            set { if (value != null) Type = value.EnumValueOf<PaymentMethodType>(); }
        }

        [XmlIgnore]
        public PaymentMethodCategory? Category { get; set; }

        [XmlAttribute("category")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string CategoryString
        {
            get { return Category != null ? Category.StringValueOf() : null; }
            set { if (value != null) Category = value.EnumValueOf<PaymentMethodCategory>(); }
        }

        [XmlAttribute("ownerName")]
        public string OwnerName { get; set; }

        [XmlAttribute("nickName")]
        public string NickName { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("detail")]
        public string Detail { get; set; }

        [XmlIgnore]
        public Boolean? UserPreferred { get; set; }

        /// <summary>
        /// UserPreferred and Disabled use ToXmlString and ToBoolean, the same conversion pair as
        /// Delete.
        /// </summary>
        [XmlAttribute("userPreferred")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string UserPreferredString
        {
            get { return UserPreferred.ToXmlString(); }
            set { if (value != null) UserPreferred = value.ToBoolean(); }
        }

        [XmlIgnore]
        public Boolean? Disabled { get; set; }

        [XmlAttribute("disabled")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string DisabledString
        {
            get { return Disabled.ToXmlString(); }
            set { if (value != null) Disabled = value.ToBoolean(); }
        }

        /// <summary>
        /// Both expiration dates stay as raw strings with no parsing, so their format is whatever
        /// the XML holds.
        /// </summary>
        [XmlAttribute("expirationDate")]
        public string ExpirationDate { get; set; }

        [XmlAttribute("expirationDateFormatted")]
        public string ExpirationDateFormatted { get; set; }

        [XmlAttribute("addressId")]
        public string AddressId { get; set; }

        [XmlAttribute("errorText")]
        public string ErrorText { get; set; }

        [XmlAttribute("errorTitle")]
        public string ErrorTitle { get; set; }

        [XmlIgnore]
        public int? Version { get; set; }

        /// <summary>
        /// Version is parsed with ToInt32 when the attribute is present.
        /// </summary>
        [XmlAttribute("version")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string VersionString
        {
            get { return Version.ToXmlString(); }
            set { if (value != null) Version = value.ToInt32(); }
        }

        [XmlIgnore]
        public Boolean? Delete { get; set; }

        /// <summary>
        /// DeleteStoredInstrumentRequest builds its instrument entries with only Id set, leaving
        /// Delete null.
        /// </summary>
        [XmlAttribute("delete")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string DeleteString
        {
            get { return Delete.ToXmlString(); }
            set { if (value != null) Delete = value.ToBoolean(); }
        }

        /// <summary>
        /// Address is a nested element, separate from the AddressId attribute above.
        /// </summary>
        [XmlElement]
        public Address Address { get; set; }

        /// <summary>
        /// Written as a child element that holds only the card security code attribute.
        /// </summary>
        [XmlElement]
        public StoredInstrumentVerification Verification { get; set; }
    }
}
