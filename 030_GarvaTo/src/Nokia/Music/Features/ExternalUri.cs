/*
 * Holds fixed external web addresses for the client: product download templates, policy and terms
 * pages, help, and feedback forums.
 */
namespace Nokia.Music.Features
{
	public class ExternalUri
	{
		public const string GlobalProductDownloadUriTemplate = "http://www.streaming.example/r/product/-/-/{0}/";

		/// <summary>
		/// Needs two string.Format arguments, while the global template needs one, filling the same
		/// trailing product slot.
		/// </summary>
		public const string ProductDownloadUriTemplate = "http://www.streaming.example/{0}/product/-/-/{1}/";

		public const string PrivacyPolicyUri = "http://www.vendor.example/mmo-privacypolicy";

		public const string ServiceTermsUri = "http://www.vendor.example/mmo-serviceterms";

		public const string MusicPrivacyUri = "http://www.vendor.example/privacy-music";

		public const string HelpUri = "http://link.vendor.example/help";

		public const string UserVoiceiOS = "http://feedback.streaming.example/forums/beta-for-ios";

		public const string UserVoiceAndroid = "http://feedback.streaming.example/forums/beta-for-android";
	}
}
