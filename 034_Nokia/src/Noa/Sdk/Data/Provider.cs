/*
 * Plain data classes that XmlSerializer maps to and from a provider XML description. A provider
 * element carries its id as an attribute and nests an eula element, default and localized branding
 * info, and an extensions element. Eula and Icon keep their values in attributes and, for Icon, in
 * the element text. Each property is a simple get and set over a private field with no validation,
 * so elements or attributes missing from the XML leave the matching property null.
 */
using System.Xml.Serialization;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// Eula
    /// </summary>
    [XmlRoot("eula")]
    public partial class Eula
    {        
        /// <summary>
        /// An eula element with version attribute 2 and url attribute u sets eulaVersion to "2" and
        /// eulaUrl to "u"; both stay strings and nothing is parsed.
        /// </summary>
        string eulaVersion;
        string eulaUrl;

        /// <summary>
        /// Eula 
        /// </summary>
        [XmlAttribute(AttributeName = "version")]
        public string EulaVersion
        {
            get { return eulaVersion; }
            set { eulaVersion = value; }
        }
        /// <summary>
        /// Eula Url
        /// </summary>
        [XmlAttribute(AttributeName = "url")]
        public string EulaUrl
        {
            get { return eulaUrl; }
            set { eulaUrl = value; }
        }
    }

    /// <summary>
    /// Icon class
    /// </summary>
    [XmlRoot("icon")]
    public partial class Icon
    {
        /// <summary>
        /// For an icon element with type attribute png and text ABC, iconType becomes png and
        /// iconData becomes ABC; the text is kept as is, with no decoding.
        /// </summary>
        string iconType;
        string iconData;
        
        /// <summary>
        /// Icon type
        /// </summary>
        [XmlAttribute("type")]        
        public string IconType
        {
            get { return iconType; }
            set { iconType = value; }
        }

        /// <summary>
        /// Icon data
        /// </summary>
        [XmlText]
        public string Icondata
        {
            get{return iconData;}
            set{iconData = value;}
        }
    }
    /// <summary>
    /// Provider
    /// </summary>
    [XmlRoot("provider")]
    public partial class Provider
    {
        /// <summary>
        /// When these classes are nested inside Provider, child element names come from the
        /// XmlElement attributes on its properties, not from the XmlRoot names on the child
        /// classes, which apply only when that class is the document root.
        /// </summary>
        string providerId;
        Eula eula;
        BrandingInfo brandingInfo;
        LocalizedBrandingInfos localizedBrandingInfos;
        Extensions extensionsList;
        
        /// <summary>
        /// Providerid
        /// </summary>        
        [XmlAttribute(AttributeName = "id")]        
        public string ProviderId
        {
            get { return providerId; }
            set { providerId = value; }
        }

        /// <summary>
        /// Provider eula
        /// </summary>
        [XmlElement("eula")]        
        public Eula Eula
        {
            get { return eula; }
            set { eula = value; }
        }

        /// <summary>
        /// provider BrandingInfo
        /// </summary>
        [XmlElement("defaultBrandingInfo")]        
        public BrandingInfo DefaultBrandingInfo
        {
            get { return brandingInfo; }
            set { brandingInfo = value; }
        }
        /// <summary>
        /// provider Localized branding info list
        /// </summary>
        [XmlElement("localizedBrandingInfos")]        
        public LocalizedBrandingInfos LocalizedBrandingInfoList
        {
            get { return localizedBrandingInfos; }
            set { localizedBrandingInfos = value; }
        }

        /// <summary>
        /// Without an extensions element this property stays null, so readers must check it before
        /// using StartUrl or EndUrl.
        /// </summary>
        [XmlElement("extensions")]
        public Extensions Extensions
        {
            get { return this.extensionsList; }
            set { this.extensionsList = value; }
        }
    }

    [XmlRoot("extensions")]
    public class Extensions
    {
        string startUrl;
        string endUrl;

        /// <summary>
        /// Unlike the Eula and Icon values, these URLs are child elements, not attributes; element
        /// names are case-sensitive, so a startUrl element would not bind.
        /// </summary>
        [XmlElement("startURL")]
        public string StartUrl
        {
            get { return this.startUrl; }
            set { this.startUrl = value; }
        }

        [XmlElement("endURL")]
        public string EndUrl
        {
            get { return this.endUrl; }
            set { this.endUrl = value; }
        }
    }
}
