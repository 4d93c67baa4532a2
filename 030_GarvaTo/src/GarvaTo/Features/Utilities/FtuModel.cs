/*
 * Loads first-time-use data for the device (a variant map, a sign-in experience and a territory),
 * preferring a copy saved on disk and falling back to the music service. InitialiseCore first
 * initialises the device details, then tries LoadFromDisk; on failure it awaits the service call
 * and returns its result, and on success it may queue the same service call in the background when
 * refresh is enabled. Both paths push the sign-in experience into the store configuration and may
 * set the client territory, while the service path also rewrites or deletes the file.
 * FtuDataSeriazation defines the JSON stored on disk, and Value reads variants with a lower-cased
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Threading;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.FTU;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music;

namespace GarvaTo.Features.Utilities
{
    public class FtuModel : InitialisableLockBase, IFtuModel
    {
        /// <summary>
        /// Compared case-insensitively by IgnoreVariant, which drops a variant with this key only
        /// on iOS.
        /// </summary>
        public const string FtuVariantKey = "FTU";
        /// <summary>
        /// Relative name handed to the serialiser; loading, saving and deleting all use the same
        /// name, so they always act on one file.
        /// </summary>
        private const string FileName = "FtuData.dat";
        private readonly IMusicClient _musicClient;
        private readonly ClientSpecific.IClientDetails _clientDetails;
        private ISerialiser _serialiser;
        private ClientSpecific.IDeviceDetails _deviceDetails;
        /// <summary>
        /// Read only after a successful disk load, where it decides whether a service refresh is
        /// queued in the background.
        /// </summary>
        private readonly bool _enableBackgroundRefresh;
        private IChangeStoreConfiguration _storeConfig;
        private IClientSettings _clientSettings;

        /// <summary>
        /// Replaced as a whole rather than edited in place, so a reader holding the old dictionary
        /// is not affected by a refresh.
        /// </summary>
        public Dictionary<string, string> VariantList { get; private set; }
        public SigninExperienceEnum SignInExperience { get; private set; }
        /// <summary>
        /// Reset to None at the start of each service call and set only when that call fails.
        /// </summary>
        public Player.ErrorState ErrorState { get; private set; }

        public FtuModel(IMusicClient musicClient,
            IDispatcher dispatcher,
            ISerialiser serialiser,
            ClientSpecific.IDeviceDetails deviceDetails,
            IChangeStoreConfiguration storeConfiguration,
            IClientSettings clientSettings,
            ClientSpecific.IClientDetails clientDetails, bool enableBackgroundRefresh)
            : base(dispatcher)
        {
            _musicClient = musicClient;
            _serialiser = serialiser;
            _deviceDetails = deviceDetails;
            VariantList = new Dictionary<string, string>();
            _storeConfig = storeConfiguration;
            _clientSettings = clientSettings;
            _clientDetails = clientDetails;
            _enableBackgroundRefresh = enableBackgroundRefresh;
        }

        /// <summary>
        /// Makes ftu response available - should be called at application start
        /// </summary>
        /// <returns>true if the FTU data is available</returns>
        protected override async Task<bool> InitialiseCore()
        {
            // Device details are initialised before their values are read, and the values are
            // copied to locals so the background refresh uses the same inputs as this call.
            await _deviceDetails.InitialiseAsync();
            var mnc = _deviceDetails.Mnc;
            var mcc = _deviceDetails.Mcc;
            var deviceid = _deviceDetails.DeviceIdentifier;
            try
            {
                Logger.Info(this, "Initializing FtuModel");
                if (!await LoadFromDisk())
                {
                    Logger.Info(this, "Can't load FTU data from disk");
                    // With no usable file, the service result decides whether initialisation
                    // succeeds.
                    return await this.GetFtuDataFromServiceAsync(mnc, mcc, deviceid); // must hit the service the first time
                }
                else if(_enableBackgroundRefresh)
                {
                    Logger.Info(this, "Initializing FTU model in background");
                    // Initialisation reports success without waiting; when the refresh finishes it
                    // overwrites VariantList, SignInExperience and the file.
                    Dispatch.ToBackground(() => GetFtuDataFromServiceAsync(mnc, mcc, deviceid));

                    return true; // FTU data succesfully loaded from disk
                } 
                else 
                {
                    return true;
                }             
            }
            catch (Exception ex)
            {
                // Any exception thrown by the disk load or the foreground service call ends
                // initialisation with false.
                Logger.Warning(this, ex.Message);
                return false;
            }
        }      

        /// <summary>
        /// Returns true only when the file text parses; a null load, an empty string or malformed
        /// JSON gives false, and other exceptions reach InitialiseCore.
        /// </summary>
        private async Task<bool> LoadFromDisk()
        {
            // first load FTU data from file
            var json = await _serialiser.LoadAsync<object>(FileName);

            Logger.Info(this, "FTU data loaded from disk - filename: {0}, data: {1}", FileName, json);

            // Then parse it
            FtuDataSeriazation ftuDataObject = null;
            if (json != null)
            {
                try
                {
                    // Parse returns null for empty text, and a JsonException is caught here, so
                    // both leave ftuDataObject null and fall through to the false branch.
                    ftuDataObject = FtuDataSeriazation.Parse(json.ToString());
                }
                catch (JsonException ex)
                {
                    Logger.Warning(this, ex.Message);
                }
            }

            //check to see if the Deserialisation worked fine and proceed if so
            if (ftuDataObject != null)
            {
                Logger.Info(this, "FTU data has been deserialized successfully");

                VariantList = ftuDataObject.Variants;
                SignInExperience = ftuDataObject.SigninExperiance;

                if (!String.IsNullOrEmpty(ftuDataObject.Territory))
                {
                    // A stored territory is applied unconditionally, whereas the service path sets
                    // it only when no country code is held yet.
                    _clientSettings.SetTerritory(ftuDataObject.Territory);
                }

                _storeConfig.SetSignInExperience(SignInExperience);
            }
            else
            {
                Logger.Warning(this, "FTU data is null");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true for any successful response, including NoStore, and false with ErrorState
        /// set when the call fails.
        /// </summary>
        private async Task<bool> GetFtuDataFromServiceAsync(string mnc, string mcc, string deviceid)
        {
            ErrorState = Player.ErrorState.None;

            var ftu = await _musicClient.GetDeviceFtuDataAsync(mnc, mcc, deviceid, _clientDetails.Platform, true);
            if (ftu.Succeeded)
            {
                // A new list is built and then swapped in, so a reader during a background refresh
                // sees either the old or the new contents.
                var variants = new Dictionary<string, string>();
                // Variants are filtered into a new dictionary; an entry whose Add throws
                // ArgumentException (such as a duplicate key) is logged and skipped, and the rest
                // are kept.
                foreach (var variant in ftu.Result.Variants)
                {
                    try
                    {
                        if (IgnoreVariant(variant.Key))
                        {
                            continue;
                        }
                        variants.Add(variant.Key, variant.Value);
                    }
                    catch (ArgumentException ex)
                    {
                        Logger.Error(this, ex.Message);
                    }
                }

                VariantList = variants;
                SignInExperience = ftu.Result.SigninExperience;
                _storeConfig.SetSignInExperience(SignInExperience);
                if (ftu.Result.SigninExperience != SigninExperienceEnum.NoStore)
                {
                    // The territory is taken from the service only when the country code is empty
                    // or "xx", so a territory already set is kept.
                    if(String.IsNullOrEmpty(_clientSettings.CountryCode) || _clientSettings.CountryCode == "xx")
                    {
                        Logger.Info(this, "Setting clientSettings for territory '{0}'", ftu.Result.Territory);
                        _clientSettings.SetTerritory(ftu.Result.Territory);
                    }
                    // The saved variants come straight from the response, so IgnoreVariant
                    // filtering happens only on this service path.
                    var ftuDataSerialization = new FtuDataSeriazation
                    {
                        SigninExperiance = ftu.Result.SigninExperience,
                        Variants = ftu.Result.Variants,
                        Territory = ftu.Result.Territory
                    };

                    // Saved as a compact JSON string; LoadFromDisk reads it back as an object and
                    // calls ToString on it before parsing.
                    await _serialiser.SaveAsync(FileName, ftuDataSerialization.ToJson().ToString(Formatting.None));

                }
                else
                {
                    Logger.Warning(this, "FTU call returned NoStore response: {0}", ftu.RawResponse);
                    // Deleting the file means the next launch finds nothing on disk and must wait
                    // for the service.
                    await _serialiser.DeleteAsync(FileName, false);
                }
                return true;
            }

            Logger.Warning(this, "FTU call failed with body: {0}", ftu.ErrorResponseBody);

            // The failed response is mapped to a player error state that callers can read after
            // initialisation.
            ErrorState = ftu.AsGarvaToError();
            return false;
        }

        /// <summary>
        /// For example, "ftu" on iOS is ignored, while "FTU" on any other platform is kept.
        /// </summary>
        private bool IgnoreVariant(string key)
        {
            return String.Equals(key, FtuVariantKey, StringComparison.OrdinalIgnoreCase) && _clientDetails.Platform == Nokia.Music.Types.Platform.iOS;
        }

        private class FtuDataSeriazation
        {
            // Used to serialize and deserialize FtuModel
            private const string SigninExperianceKey = "SigninExperiance";
            private const string VariantsKey = "Variants";
            private const string TerritoryKey = "Territory";
            public SigninExperienceEnum SigninExperiance { get; set; }
            public Dictionary<string, string> Variants { get; set; }
            public string Territory { get; set; }

            /// <summary>
            /// The enum is written as its lower-case name; Parse reads it back case-insensitively,
            /// so NoStore becomes "nostore" and returns as NoStore.
            /// </summary>
            public JObject ToJson()
            {
                var variantsObj = new JObject();
                // Variants must be set before this is called; the service path always assigns it.
                foreach (var variant in Variants)
                    variantsObj.Add(variant.Key, variant.Value);

                return new JObject
                {
                    { SigninExperianceKey, new JValue(SigninExperiance.ToString().ToLowerInvariant())},
                    { VariantsKey, variantsObj},
                    { TerritoryKey, Territory }
                };
            }

            /// <summary>
            /// Returns null for null or empty text; malformed text or a non-object root makes
            /// JObject.Parse throw a JsonException, and missing keys leave Variants and Territory
            /// null.
            /// </summary>
            public static FtuDataSeriazation Parse(string json)
            {
                if (!String.IsNullOrEmpty(json))
                {
                    var result = new FtuDataSeriazation();
                    var jsonObj = JObject.Parse(json);

                    // A missing or unrecognised value falls back to the enum's default.
                    result.SigninExperiance = ParseEnumOrDefault(jsonObj.Value<string>(SigninExperianceKey),
                        default(SigninExperienceEnum));

                    var variants = jsonObj.SelectToken(VariantsKey);
                    if (variants != null)
                        result.Variants = JsonConvert.DeserializeObject<Dictionary<string, string>>(variants.ToString());

                    var territory = jsonObj.SelectToken(TerritoryKey);
                    if (territory != null)
                    {
                        result.Territory = territory.Value<string>();
                    }

                    return result;
                }

                return null;
            }

            /// <summary>
            /// Enum.TryParse ignores case and also accepts numeric strings, so "2" yields the
            /// member with value 2 whether or not it is named.
            /// </summary>
            private static T ParseEnumOrDefault<T>(string value, T defaultValue = default(T))
                where T : struct
            {
                T result;

                if (value != null && Enum.TryParse(value, true, out result))
                    return result;

                return defaultValue;
            }
        }

        /// <summary>
        /// Returns the variant value associated with a given key
        /// </summary>
        /// <param name="key">String with variant key</param>
        /// <returns>string with variant value, or null</returns>
        public string Value(string key)
        {
            // Takes a local copy so that a background swap between the ContainsKey check and the
            // indexer cannot mix two dictionaries.
            var variantList = VariantList;
            // Only entries stored under lower-case keys can be found; for example, Value("Abc")
            // looks up "abc".
            if (key != null && variantList.ContainsKey(key.ToLower()))
            {
                return variantList[key.ToLower()];
            }
            return null;

        }

    }
}
