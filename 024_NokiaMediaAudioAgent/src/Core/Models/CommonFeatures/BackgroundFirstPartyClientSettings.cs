/*
 * Supplies music client settings for background use, where the country code comes first from a
 * territory cached in a serialised file and otherwise from the application culture. It extends
 * PhoneFirstPartyClientSettings, passing its arguments on to the base, and keeps its own
 * serialiser and logger for the cache read.
 */
using System;
using System.Collections.Generic;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Internal.Authorization;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.CommonFeatures
{
    public class BackgroundFirstPartyClientSettings : PhoneFirstPartyClientSettings
    {
        private const string UserTerritoryCacheFile = "userTerritoryForBAP";

        [Inject]
        private readonly IMusicClientLogger _clientLogger;

        [Inject]
        private readonly ISerialiser _serialiser;

        public BackgroundFirstPartyClientSettings(IEntertainmentServiceApiSettings entertainmentServiceApiSettings,
                                          INokiaAccountSettings nokiaAccountSettings,
                                          IAuthHeaderDataProvider authHeaderDataProvider,
                                          IApplicationCulture applicationCulture,
                                          ISerialiser serialiser,
                                          IMusicClientLogger logger, 
                                          IVersionModel version)
            : base(entertainmentServiceApiSettings,
                   nokiaAccountSettings,
                   authHeaderDataProvider,
                   applicationCulture, 
                   logger,
                   version)
        {
            _serialiser = serialiser;
            _clientLogger = logger;
        }

        /// <summary>
        /// A null from GetCachedTerritory, whether there is no file or the read failed, falls back
        /// to ApplicationCulture.Territory.
        /// </summary>
        protected override string GetCurrentCountryCode()
        {
            return GetCachedTerritory() ?? ApplicationCulture.Territory;
        }

        /// <summary>
        /// The language always comes from the application culture; no cached value is consulted.
        /// </summary>
        protected override string GetCurrentLanguage()
        {
            return ApplicationCulture.Language;
        }

        /// <summary>
        /// The file holds a string dictionary, and the value under Territory is used. A missing key
        /// throws KeyNotFoundException, which is logged as a known exception and, like any other
        /// failure, gives null.
        /// </summary>
        private string GetCachedTerritory()
        {
            try
            {
                var cachedValues = _serialiser.Deserialize<Dictionary<string, string>>(UserTerritoryCacheFile);
                return cachedValues != null ? cachedValues["Territory"] : null;
            }
            catch (Exception ex)
            {
                _clientLogger.LogAsync(ex, ClientLogCategory.KnownException);
                return null;
            }
        }
    }
}
