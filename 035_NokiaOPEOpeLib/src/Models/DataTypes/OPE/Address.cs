using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// <para>OPE Address data type represents a payment method user's address.</para> 
    /// A minimal version of the XML document for creating a payment method, tokenize a payment method and storing an
    /// anonymous payment method:
    /// <code>
    /// &lt;opes:address/&gt;
    /// </code>
    /// </summary>
    [XmlRootAttribute]
    public class Address
    {
        /// <summary>
        /// Index of the address in the list.
        /// </summary>
        [XmlIgnore]
        public int? Index { get; set; }

        /// <summary>
        /// String representation of the Index property
        /// </summary>
        [XmlAttributeAttribute("index")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string IndexString
        {
            // The getter runs on serialization; a null Index yields a null string, so
            // XmlSerializer leaves the index attribute out.
            get  {return this.Index.ToXmlString();  }
            // Deserialization calls this only when the attribute is present, so a missing
            // attribute leaves Index null.
            set
            {
                // A null assignment is ignored rather than clearing Index, so setting IndexString
                // to null never resets a value already held.
                if (value != null)
                    Index = value.ToInt32();
            }
        }

        /// <summary>
        /// ID of the address in the list.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// If true, signifies that the address is the default one, in case there are multiple addresses stored.
        /// </summary>
        [XmlIgnore]
        public bool? Default { get; set; }

        /// <summary>
        /// String representation of the Default property.
        /// </summary>
        [XmlAttribute("default")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DefaultString
        {
            // A null Default gives a null string and the default attribute is left out of the XML.
            get  {return this.Default.ToXmlString();  }
            set
            {
                // Null is ignored here too, so DefaultString cannot be used to clear Default back
                // to null.
                if (value != null)
                    Default = value.ToBoolean();
            }
        }

        /// <summary>
        /// Address type
        /// </summary>
        [XmlIgnore]
        public AddressType? Type { get; set; }

        /// <summary>
        /// String representation of Type parameter.
        /// </summary>
        [XmlAttributeAttribute("type")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string TypeString
        {
            get
            {
                // With no Type set, null keeps the type attribute out of the XML.
                if (!Type.HasValue) 
                    return null;
                // StringValueOf gives the wire text of the enum member, so the XML carries that
                // text rather than the C# member name.
                return Type.Value.StringValueOf();
            }
            set
            {
                // EnumValueOf parses the wire text back to AddressType; a null string leaves Type
                // as it was.
                if (value != null)
                    Type = value.EnumValueOf<AddressType>();
            }
        }

        /// <summary>
        /// Full name of the addressee.
        /// </summary>
        [XmlAttributeAttribute("fullName")]
        public string FullName { get; set; }

        /// <summary>
        /// First line of the street address.
        /// </summary>
        [XmlAttributeAttribute("line1")]
        public string Line1 { get; set; }

        /// <summary>
        /// Optional second line of the street address.
        /// </summary>
        [XmlAttributeAttribute("line2")]
        public string Line2 { get; set; }

        /// <summary>
        /// City.
        /// </summary>
        [XmlAttributeAttribute("city")]
        public string City { get; set; }

        /// <summary>
        /// State.
        /// </summary>
        [XmlAttributeAttribute("state")]
        public string State { get; set; }

        /// <summary>
        /// Post code.
        /// </summary>
        [XmlAttribute("postCode")]
        public string PostCode { get; set; }

        /// <summary>
        /// ISO 3166-1-alpha-2 country code.
        /// </summary>
        [XmlAttributeAttribute("country")]
        public string Country { get; set; }

        /// <summary>
        /// Phone number. Used for phone operator payments.
        /// </summary>
        [XmlAttributeAttribute("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Taxpayer id. Used for Phone operator payments in Brazil.
        /// </summary>
        [XmlAttributeAttribute("taxId")]
        public string TaxId { get; set; }
    }
}
