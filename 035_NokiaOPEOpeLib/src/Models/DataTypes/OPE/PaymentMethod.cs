/*
 * Maps a payment method element whose type, category and context are enums for callers but travel
 * as XML attribute strings. Each enum sits behind XmlIgnore, and XmlSerializer reads and writes it
 * only through a hidden string twin that converts with XmlExtensions. The two stored identifiers
 * pass through as plain strings.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [System.Xml.Serialization.XmlRootAttribute]
    public class PaymentMethod
    {
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public PaymentMethodType? Type { get; set; }

        /// <summary>
        /// Hidden from IntelliSense and property grids so callers use Type instead, yet it stays
        /// public because XmlSerializer needs it to reach the type attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("type")]
        [Browsable(false)]
        public string TypeString
        {
            get
            {
                // Returning null when Type is unset makes XmlSerializer leave the type attribute
                // out rather than write an empty one.
                if (!Type.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(Type);
            }

            set
            {
                // A null string leaves the current Type as it is rather than clearing it, so
                // assigning null here cannot reset an enum that is already set.
                if (value != null)
                {
                    Type = (PaymentMethodType)XmlExtensions.EnumValueOf<PaymentMethodType>(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public PaymentMethodCategory? Category { get; set; }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("category")]
        [Browsable(false)]
        public string CategoryString
        {
            get
            {
                if (!Category.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(Category);
            }

            set
            {
                if (value != null)
                {
                    Category = (PaymentMethodCategory)XmlExtensions.EnumValueOf<PaymentMethodCategory>(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public PaymentMethodContext? Context { get; set; }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("context")]
        [Browsable(false)]
        public string ContextString
        {
            get
            {
                if (!Context.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(Context);
            }

            set
            {
                // Context follows the same rule: nothing is parsed or reset when the string is
                // null.
                if (value != null)
                {
                    Context = (PaymentMethodContext)XmlExtensions.EnumValueOf<PaymentMethodContext>(value);
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("storedId")]
        public string StoredId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("paymentProviderId")]
        public string PaymentProviderId { get; set; }
    }
}
