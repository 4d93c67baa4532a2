using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// Each Filter element must have a field attribute defining the item attribute being
    /// filtered and a type attribute defining the operation of the evaluation. The value of an
    /// item attribute is compared with a static value which type depends on the filter type.
    /// </para>
    /// </summary>
    [XmlRoot(Namespace = "http://payment.example/nps")]
    public class NpsFilter
    {
        /// <summary>
        /// <para>
        /// Gets or sets the Id of the item attribute being filtered.
        /// </para>
        /// </summary>
        [XmlAttribute("field")]
        public string Field { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the type of the filter.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public FilterType? Type { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("type")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TypeString
        {
            // The filter type is kept as a nullable enum and reaches the XML only through this
            // string.
            get
            {
                // A filter with no Type set is written without a type attribute.
                return Type == null ? null : Type.StringValueOf();
            }
            set
            {
                // An absent or null type leaves Type as it was, null for a freshly deserialized
                // filter.
                if (value != null)
                {
                    // The Range and Item elements are mapped independently of this value, so the
                    // object itself does not force a Type to match the element that is filled in.
                    Type = value.EnumValueOf<FilterType>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets item attribute being filtered in ranges.
        /// </para>
        /// </summary>
        [XmlElement("Range", Namespace = "http://payment.example/nps")]
        public NpsFilterRange Range { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets item attribute being filtered in items.
        /// </para>
        /// </summary>
        [XmlElement("Item", Namespace = "http://payment.example/nps")]
        public NpsFilterItem Item { get; set; }
    }
}
