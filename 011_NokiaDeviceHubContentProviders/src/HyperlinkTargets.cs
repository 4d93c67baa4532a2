/*
 * Fixed link constants; GetCareLinkInfo returns the accessory help constant when no care link is
 * configured.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public class HyperlinkTargets
    {
        public const string ServiceTermsHyperlink    = "http://www.vendor.example/mobile/serviceterms";
        public const string PrivacyPolicyHyperlink = "http://www.vendor.example/mobile/privacypolicy";
        public const string AccessoryHelpHyperlink   = "http://help.vendor.example/accessories_help";
    }
}
