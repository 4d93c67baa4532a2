using System.Xml.Serialization;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// Name and icon of an identity provider in one language (provisioning data: defaultBrandingInfo
    /// and the localizedBrandingInfos/brandingInfo entries).
    /// </summary>
    [XmlRoot("brandingInfo")]
    public class BrandingInfo
    {
        public BrandingInfo()
        {
        }

        public BrandingInfo(string languageId, string brandingName, Icon icon)
        {
            LanguageId = languageId;
            BrandingName = brandingName;
            Icon = icon;
        }

        [XmlAttribute("languageId")]
        public string LanguageId { get; set; }

        [XmlElement("name")]
        public string BrandingName { get; set; }

        [XmlElement("icon")]
        public Icon Icon { get; set; }
    }
}
