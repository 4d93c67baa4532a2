/*
 * Maps one flow setting as a name attribute and a Boolean value attribute. Each is held in a
 * nullable typed property and exchanged with XML through a hidden string proxy.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using System;
using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class Setting
    {
        [XmlIgnore]
        public FlowSettingName? Name { get; set; }

        [XmlAttribute("name")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string NameString
        {
            get { return Name != null ? Name.StringValueOf() : null; }
            set { if (value != null) Name = value.EnumValueOf<FlowSettingName>(); }
        }

        [XmlIgnore]
        public Boolean? Value { get; set; }

        /// <summary>
        /// The setter runs only when the value attribute exists, so Value read back as null means
        /// the XML carried no value attribute.
        /// </summary>
        [XmlAttribute("value")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ValueString
        {
            get { return Value.ToXmlString(); }
            set { if (value != null) Value = value.ToBoolean(); }
        }
    }
}
