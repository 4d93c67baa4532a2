using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;RedirectOnlinePaymentInformation&gt; element
    /// </summary>
    [XmlRoot("RedirectOnlinePaymentInformation", Namespace = "http://payment.ovi.com/nps")]
    public class NpsRedirectOnlinePaymentInformation {
        /// <summary>
        /// Gets or sets returnUrl
        /// </summary>
        [XmlAttribute("returnUrl")]
        public String ReturnUrl {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets cancelUrl
        /// </summary>
        [XmlAttribute("cancelUrl")]
        public String CancelUrl {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets url
        /// </summary>
        [XmlAttribute("url")]
        public String Url {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets providerName
        /// </summary>
        [XmlAttribute("providerName")]
        public String ProviderName {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets http method of the ReturnUrl
        /// </summary>
        [XmlIgnore]
        public HttpMethod?
            HttpMethod {
                get;
                set;
            }

        /// <summary>
        /// Gets or Sets HttpMethod as a StringValue
        /// </summary>
        [XmlAttribute("httpMethod")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string HttpMethodString {
            // An unset HttpMethod yields null here, so XmlSerializer leaves the httpMethod
            // attribute out rather than writing an empty value.
            get {
                return this.HttpMethod.HasValue ? XmlExtensions.StringValueOf(this.HttpMethod) : null;
            }
            set {
                // A null value leaves HttpMethod unchanged, so a missing attribute keeps whatever
                // the property held before.
                if (value != null) {
                    this.HttpMethod = (HttpMethod)XmlExtensions.EnumValueOf<HttpMethod>(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the method of viewing the external URL
        /// </summary>
        [XmlIgnore]
        public ViewMode?
            ViewMode {
                get;
                set;
            }

        /// <summary>
        /// Gets or Sets ViewMode as a StringValue
        /// </summary>
        [XmlAttribute("viewMode")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String ViewModeString {
            // The string form exists because XmlSerializer cannot write a nullable enum as an
            // attribute; null means the attribute is omitted.
            get {
                return this.ViewMode.HasValue ? XmlExtensions.StringValueOf(this.ViewMode) : null;
            }
            set {
                // Only a present attribute overwrites ViewMode; absent input leaves it as it was.
                if (value != null) {
                    this.ViewMode = (ViewMode)XmlExtensions.EnumValueOf<ViewMode>(value);
                }
            }
        }
    }
}
