using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Service&gt; element
    /// </summary>
    [XmlRoot("Service", Namespace = "http://payment.ovi.com/nps")]
    public class NpsService {
        /// <summary>
        /// Gets or sets the id of a service of a provider
        /// </summary>
        [XmlAttribute("id")]
        public String Id {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the result
        /// </summary>
        [XmlIgnore]
        public ServiceResult? Result {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the Result as a StringValue
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String ResultString {
            // Result is hidden from XmlSerializer and round-trips through this string; a null
            // Result drops the result attribute.
            get {
                return this.Result.HasValue ? XmlExtensions.StringValueOf(this.Result) : null;
            }
            set {
                // A missing result attribute never clears an existing Result.
                if (value != null) {
                    this.Result = (ServiceResult)XmlExtensions.EnumValueOf<ServiceResult>(value);
                }
            }
        }
    }
}
