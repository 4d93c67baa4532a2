using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;TimeLicense&gt; element as defined in the NPS API
    /// </summary>
    [XmlRoot("TimeLicense", Namespace = "http://payment.ovi.com/nps")]
    public class NpsTimeLicense {
        /// <summary>
        /// Gets or sets the time base
        /// </summary>
        [XmlIgnore]
        public RecurrenceBasis? TimeBase {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets TimeBase as a StringValue
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlAttribute("timeBase")]
        public String TimeBaseString {
            // TimeBase and Length together describe the licence period, e.g. a time base unit with
            // length 30; each is omitted when unset.
            get {
                return this.TimeBase.HasValue ? XmlExtensions.StringValueOf(this.TimeBase) : null;
            }
            set {
                // A missing timeBase attribute never clears an existing TimeBase.
                if (value != null) {
                    this.TimeBase = (RecurrenceBasis)XmlExtensions.EnumValueOf<RecurrenceBasis>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the time length
        /// </summary>
        [XmlIgnore]
        public Int32? Length {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets Length as a StringValue
        /// </summary>
        [XmlAttribute("length")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String LengthString {
            // Length is hidden from XmlSerializer because a nullable Int32 cannot be an attribute;
            // the conversion goes through XmlExtensions.
            get {
                return XmlExtensions.ToXmlString(this.Length);
            }
            set {
                // Only a present length attribute is parsed; a null one keeps the old Length.
                if (value != null) {
                    this.Length = XmlExtensions.ToInt32(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the result
        /// </summary>
        [XmlIgnore]
        public LicenseResult? Result {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the Result as a StringValue
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String ResultString {
            // Result is written only when set, otherwise the result attribute is left out.
            get {
                return this.Result.HasValue ?
                    XmlExtensions.StringValueOf(this.Result) : null;
            }
            set {
                // A null string skips parsing so a missing attribute does not overwrite Result.
                if (value != null) {
                    this.Result = (LicenseResult)
                        XmlExtensions.EnumValueOf<LicenseResult>(value);
                }
            }
        }
    }
}
