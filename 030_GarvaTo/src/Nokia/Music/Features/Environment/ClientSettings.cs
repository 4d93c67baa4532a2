/*
 * Supplies client settings: subclasses call SetCommonProperties to fill in the service and sign-in
 * addresses, and the reported country code is the territory last given to SetTerritory, or the
 * initial default until then.
 */
namespace Nokia.Music.Features.Environment
{
	using System.Globalization;

	using Nokia.Music.Private.Settings;

	public abstract class ClientSettings : FirstPartyClientSettings, IClientSettings
	{
		private string _territory = "xx";

		public string AuthLoginUrl { get; protected set; }

		public string AuthRedirectUrl { get; protected set; }

		public string ConsumerSecret { get; protected set; }

		public void SetTerritory(string territory)
		{
			// Null is kept as null rather than trimmed, and is then reported as the country code.
			_territory = territory != null ? territory.Trim() : territory;
		}
		
		protected void SetCommonProperties()
		{
			this.ApiBaseUrl = "http://api.streaming.example/";
			this.SecureApiBaseUrl = "https://sapi.streaming.example/";
			this.IsPreview = false;
			this.AuthLoginUrl = "https://alpha.streaming.example/";
			this.AuthRedirectUrl = "streaming-auth://login/complete";
		}
		
		protected override string GetCurrentCountryCode()
		{
			return _territory;
		}

		protected override string GetCurrentLanguage()
		{
			return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		}
	}
}
