/*
 * Holds first-use data for the device: a dictionary of variants and a sign-in experience. The
 * music service supplies this data from the network codes, the device id and the platform, and a
 * local file caches it. Initialisation reads the cache first. If the cache loads, the service
 * refresh runs in the background; if not, initialisation waits on the service. Each successful
 * service call replaces the in-memory values, sends the territory and sign-in experience on to
 * settings, then rewrites the cache.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Utilities
{
    using Platform = Nokia.Music.Types.Platform; // not the Nokia.Music.Features.Platform namespace
	public class FtuModel : InitialisableLockBase, IFtuModel
	{
		/// <summary>
		/// Variant key that IgnoreVariant drops on the WP and WindowsStore platforms, compared
		/// without regard to case.
		/// </summary>
		public const string FtuVariantKey = "FTU";
		private const string FileName = "FtuData.dat";
		private readonly IMusicClient _musicClient;
		private Nokia.Music.Private.Serialisation.ISerialiser _serialiser;
		private IDeviceDetails _deviceDetails;
		private Platform _platform;
		private IChangeStoreConfiguration _storeConfig;
		private IClientSettings _clientSettings;

		public Dictionary<string, string> VariantList { get; private set; }
		public Nokia.Music.Private.Types.FTU.SigninExperienceEnum SignInExperience { get; private set; }

		public FtuModel(IMusicClient musicClient, IDispatcher dispatcher, Nokia.Music.Private.Serialisation.ISerialiser serialiser, IDeviceDetails deviceDetails, Platform platform, IChangeStoreConfiguration storeConfiguration, IClientSettings clientSettings)
			: base(dispatcher)
		{
			_musicClient = musicClient;
			_serialiser = serialiser;
			_deviceDetails = deviceDetails;
			VariantList = new Dictionary<string, string>();
			_platform = platform;
			_storeConfig = storeConfiguration;
			_clientSettings = clientSettings;
		}

		public ErrorState ErrorState { get; private set; }

		/// <summary>
		/// Lower-cases the key before the lookup, so it matches only dictionary keys stored in
		/// lower case; a null or absent key gives null.
		/// </summary>
		public string Value(string key)
		{
			var variantList = VariantList;
			return (key != null && variantList.ContainsKey(key.ToLower())) ? variantList[key.ToLower()] : null;
		}

		protected override async System.Threading.Tasks.Task<bool> InitialiseCore()
		{
			var mnc = _deviceDetails.Mnc;
			var mcc = _deviceDetails.Mcc;
			var deviceid = _deviceDetails.DeviceIdentifier;

			// A malformed cache file makes JObject.Parse throw inside LoadFromDisk. That, or a
			// service call or save that throws on the awaited path, ends up in the catch below: it
			// is logged as a warning and initialisation returns false.
			try
			{
				// Initialise the FTU data from storage. This should be synchronously available once the FtuModel is initialised
				var isCacheValid = await LoadFromDisk();

				// Asynchronously update the FTU data
				if (!isCacheValid)
				{
					return await GetFtuDataFromServiceAsync(mnc, mcc, deviceid);
				}
				else
				{
					// The refresh is handed off and not awaited here, so initialisation reports
					// success from the cache alone.
					Dispatch.ToBackground(() => GetFtuDataFromServiceAsync(mnc, mcc, deviceid));
				}

				return true;
			}
			catch (System.Exception ex)
			{
				Nokia.Music.Features.Utilities.Logging.Logger.Warning(this, ex.Message);
			}

			return false;
		}

		private async System.Threading.Tasks.Task<bool> LoadFromDisk()
		{
			// Load FTU data from disk
			var jsonData = await _serialiser.LoadAsync<object>(FileName);

			FtuDataSeriazation loadedFtuData = null;

			if (jsonData != null)
			{
				loadedFtuData = FtuDataSeriazation.Parse(jsonData.ToString());
			}

			if (loadedFtuData != null)
			{
				VariantList = loadedFtuData.Variants;
				SignInExperience = loadedFtuData.SigninExperiance;
			}
			else
			{
				return false;
			}

			return true;
		}

		private async System.Threading.Tasks.Task<bool> GetFtuDataFromServiceAsync(string mnc, string mcc, string deviceid)
		{
			// Reset first, so an error from an earlier call does not linger after this call
			// succeeds.
			ErrorState = Nokia.Music.Features.Player.ErrorState.None;

			var apiResponse = await _musicClient.GetDeviceFtuDataAsync(mnc, mcc, deviceid, _platform, true);

			if (apiResponse.Succeeded)
			{
				// A new list is built and then swapped in, so variants from the cache that the
				// service no longer returns are dropped.
				var variants = new Dictionary<string, string>();

				foreach (var variant in apiResponse.Result.Variants)
				{
					// Dictionary.Add throws ArgumentException on a repeated key, and
					// ArgumentNullException, a subclass, on a null key. That entry is then logged
					// and skipped, so the first value for a key wins.
					try
					{
						if (!IgnoreVariant(variant.Key))
						{
							variants.Add(variant.Key, variant.Value);
						}
					}
					catch (ArgumentException ex)
					{
						Nokia.Music.Features.Utilities.Logging.Logger.Error(this, ex.Message);
					}
				}

				VariantList = variants;
				SignInExperience = apiResponse.Result.SigninExperience;

				Nokia.Music.Features.Utilities.Logging.Logger.Info(this, "Setting clientSettings for territory '{0}'", apiResponse.Result.Territory);
				_clientSettings.SetTerritory(apiResponse.Result.Territory);

				_storeConfig.SetSignInExperience(SignInExperience);

				// Save FTU data to disk
				var ftuData = new FtuDataSeriazation
				{
					SigninExperiance = apiResponse.Result.SigninExperience,
					Variants = apiResponse.Result.Variants
				};

				// The cache stores the service's variants as returned, not the filtered
				// dictionary. The in-memory update happens before this save, so if the save
				// throws, the new values stay in use.
				await _serialiser.SaveAsync(FileName, ftuData.ToJson().ToString(Newtonsoft.Json.Formatting.None));

				return true;
			}
			else
			{
				ErrorState = apiResponse.AsGarvaToError();

				return false;
			}
		}

		private bool IgnoreVariant(string key)
		{
			// True only for the FTU key on WP or WindowsStore. For example, "ftu" on WP is
			// ignored, while the same key on any other platform is kept.
			return
				string.Equals(key, FtuVariantKey, StringComparison.OrdinalIgnoreCase) && _platform == Platform.WP ||
				string.Equals(key, FtuVariantKey, StringComparison.OrdinalIgnoreCase) && _platform == Platform.WindowsStore;
		}

		/// <summary>
		/// JSON form of the cache file: a lower-cased sign-in experience string and a flat
		/// string-to-string Variants object.
		/// </summary>
		private class FtuDataSeriazation
		{
			private const string SigninExperianceKey = "SigninExperiance";
			private const string VariantsKey = "Variants";

			public Nokia.Music.Private.Types.FTU.SigninExperienceEnum SigninExperiance { get; set; }

			public Dictionary<string, string> Variants { get; set; }

			public JObject ToJson()
			{
				var variantObject = new JObject();
				foreach (var pair in Variants)
				{
					variantObject.Add(
						pair.Key,
						pair.Value);
				}

				var result = new JObject
				{
					{ SigninExperianceKey, new JValue(SigninExperiance.ToString().ToLowerInvariant()) },
					{ VariantsKey, variantObject }
				};

				return result;
			}

			public static FtuDataSeriazation Parse(string json)
			{
				// Null or empty text gives null, which LoadFromDisk treats as no cache. If the
				// Variants key is absent, Variants stays null.
				if (!string.IsNullOrEmpty(json))
				{
					var ftuData = new FtuDataSeriazation();

					var jObj = JObject.Parse(json);
					ftuData.SigninExperiance = ParseEnumOrDefault<Nokia.Music.Private.Types.FTU.SigninExperienceEnum>(jObj.Value<string>(SigninExperianceKey), Nokia.Music.Private.Types.FTU.SigninExperienceEnum.Classic);

					var variantsToken = jObj.SelectToken(VariantsKey);
					if (variantsToken != null)
					{
						ftuData.Variants = JsonConvert.DeserializeObject<Dictionary<string, string>>(variantsToken.ToString());
					}

					return ftuData;
				}

				return null;
			}

			/// <summary>
			/// Parses without regard to case, so the lower-cased value that ToJson writes reads
			/// back. A missing or unrecognised value such as "unknown" gives the default, which
			/// Parse passes as Classic.
			/// </summary>
			private static T ParseEnumOrDefault<T>(string value, T defaultValue = default(T)) where T : struct
			{
				T t;
				if (value != null && Enum.TryParse<T>(value, true, out t))
				{
					return t;
				}

				return defaultValue;
			}
		}
	}
}
