using System.Collections.Generic;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>The provisioning data parser builds these directly; XmlSerializer uses the empty constructors.</summary>
    public partial class Eula
    {
        public Eula()
        {
        }

        public Eula(string version, string url)
        {
            EulaVersion = version;
            EulaUrl = url;
        }
    }

    public partial class Icon
    {
        public Icon()
        {
        }

        /// <param name="iconData">The icon image, Base64 (the icon element's text).</param>
        /// <param name="iconType">The image type (the icon element's type attribute).</param>
        public Icon(string iconData, string iconType)
        {
            Icondata = iconData;
            IconType = iconType;
        }
    }

    public partial class Provider
    {
        public Provider()
        {
        }

        public Provider(string providerId, Eula eula, BrandingInfo defaultBrandingInfo, List<BrandingInfo> localizedBrandingInfos)
        {
            ProviderId = providerId;
            Eula = eula;
            DefaultBrandingInfo = defaultBrandingInfo;
            LocalizedBrandingInfoList = localizedBrandingInfos == null ? null : new LocalizedBrandingInfos { BrandingInfos = localizedBrandingInfos };
        }
    }
}
