/*
 * Represents a service entry whose Id is plain attribute text and whose Result is a nullable enum.
 * XmlSerializer reaches Result only through the hidden ResultString, which parses incoming text
 * into the enum and renders it back, or returns null when unset so the attribute is omitted.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Service
    /// </summary>
    [XmlRoot]
	public class Service
    {
        /// <summary>
        /// Service identifier
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Service status
        /// </summary>
        [XmlIgnore]
		public ServiceResult? Result { get; set; }

        /// <summary>
        /// Service status as string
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
                // A null assignment is ignored and leaves Result unchanged.
                if (value != null)
                {
                    Result = value.EnumValueOf<ServiceResult>();
                }
            }
        }
    }
}
