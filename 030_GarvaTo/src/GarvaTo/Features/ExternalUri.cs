/*
 * Collects external web addresses as string constants. Several are composite format templates
 * whose numbered placeholders the caller fills: the account address takes five values, {0} to {4},
 * and the privacy, terms and help addresses take three each. The private constructor keeps the
 * class from being instantiated.
 */
namespace GarvaTo.Features
{
    public class ExternalUri
    {
        public const string GlobalProductDownloadUriTemplate = "http://www.streaming-service.example/r/product/-/-/{0}/";
        public const string MyAccountUri = "https://api.streaming-service.example/1.x/redirects/profilemanager?client_id={0}&sessionid={1}&territory={2}&deviceid={3}&platform={4}";
        /// <summary>
        /// Takes two values: {0} goes before the product segment and {1} after it.
        /// </summary>
        public const string ProductDownloadUriTemplate = "http://www.streaming-service.example/{0}/product/-/-/{1}/";
        public const string PrivacyPolicyUri = "http://www.streaming-service.example/privacy?language={0}&country={1}&device={2}";
        public const string ServiceTermsUri = "http://www.streaming-service.example/service-terms?language={0}&country={1}&device={2}";
        public const string HelpUri = "http://support.streaming-service.example/help?language={0}&country={1}&device={2}";        
        public const string UserVoiceiOS = @"http://feedback.streaming-service.example/forums/282296-app-beta-for-ios";
        public const string UserVoiceAndroid = @"http://feedback.streaming-service.example/forums/282295-app-beta-for-android";
        public const string UserVoiceWp = @"http://feedback.streaming-service.example/forums/233745-app-windows-phone";
        public const string ITunesManageSubscriptions = "https://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/manageSubscriptions";
        public const string DummyUri = "file://dummy.jpg/";

        private ExternalUri()
        {
        }
    }
}
