/*
 * String constants naming the rich-media preview paths for the app and the web.
 */
namespace GarvaTo.Features
{
    public static class AdvertisingCredentials
    {
        public const string RichMediaPreview = "/YOUR_NETWORK_CODE/Preview_App";
        public const string RichMediaWebPreview = "/YOUR_NETWORK_CODE/MX_Web_Preview";
    }
}
