using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// Binary data type.
    /// <para>The binary value is used to carry binary values as defined in [RFC3548].(A-RFC3548). <br />
    /// The base64 representation MAY be subject to arbitrary line breaks and carriage returns.</para>
    /// A minimal version of the XML document for storing a payment method:
    /// <code>
    /// &lt;opes:binary&gt;&lt;/opes:binary&gt;
    /// </code>
    /// </summary>
    [XmlRootAttribute]
    public class Binary
    {
        /// <summary>
        /// Binary value.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
