using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using GarvaTo.Features.Utilities.Threading;
using Newtonsoft.Json;

namespace GarvaTo.Features.Utilities
{
    /// <summary>
    /// Enables a cached model to be saved/retrieved from the disk.
    /// Caching will be triggered when an active cache is loaded (i.e. one which is within its cache expiry period)
    /// or just prior to the successful return from InitialiseCore (provided that the data is not null).
    /// </summary>
    public abstract class CachingModelBase : InitialisableLockBase
    {
        #region Constructor
        private readonly ISerialiser _serialiser;

        protected CachingModelBase(ISerialiser serialiser, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _serialiser = serialiser;
        }

        internal const string CacheFolder = @"cache/";

        internal abstract string CacheFilename
        {
            get;
        }
        #endregion

        #region Actual Service Call Handling

        /// <summary>
        /// Called when the application launches if the cache is not valid.
        /// </summary>
        protected abstract Task<bool> InitialiseFromService();

        /// <summary>
        /// Called after the cache is initialised and the application starts if the cache is not valid.
        /// </summary>
        protected abstract Task<bool> BackgroundInitialiseFromService();

        /// <summary>
        /// Load cached static content.
        /// This call should be fast - it won't be done on the background thread - and should not trigger any
        /// network calls or work that may be considered expensive.
        /// </summary>
        protected abstract bool LoadCachedContent(CacheObject cacheObject);

        #endregion

        #region Overriden Methods

        /// <summary>
        /// This value is used to determine how long a cache is valid for
        /// after which a Http request is required for this object. Defaults
        /// to 48hrs but can be overriden.
        /// </summary>
        protected virtual TimeSpan? CacheExpiryPeriod
        {
            get
            {
                // 48 hours. A null override makes the age comparison false, so the cache never
                // expires.
                return TimeSpan.FromHours(48);
            }
        }

        protected DateTime CacheLastUpdated { get; private set; }

        protected override async Task<bool> InitialiseCore()
        {
            // cache if file exists, for background initialisation

            // try to load cached file
            if (await InitialiseFromCache())
            {
                // Started without awaiting after the cache is accepted; start-up does not wait for
                // the network.
                Dispatch.ToBackground(BackgroundInitialiseFromService);
                return true;
            }

            // With no usable cache the service result alone decides success.
            return await InitialiseFromService();
        }
        #endregion
        #region private methods

        protected virtual async Task<bool> InitialiseFromCache()
        {
            // In cache system, LastUpdated is a useful reference point.
            // LastUpdated will correspond to the time the content has been CACHED (as opposed to 
            // the time the content was initialised (which could be just now, or some time ago).
            CacheLastUpdated = DateTime.MinValue;
            bool result = false;
            bool fileExists = false;
            try
            {
                var cacheObject = await _serialiser.LoadAsync<CacheObject>(CacheFolder + CacheFilename);
                if (cacheObject == null)
                {
                    // A null load leaves fileExists false, so nothing is deleted.
                    return false;
                }

                fileExists = true;
                // Empty content leaves result false, so the file is deleted below.
                if (!string.IsNullOrEmpty(cacheObject.Content))
                {
                    var cacheAge = DateTime.UtcNow - cacheObject.LastUpdated;
                    // Example: a file written 50 hours ago against a 48-hour period is refused.
                    // That early return skips the delete, so the stale file stays until it is
                    // overwritten.
                    if (cacheAge > CacheExpiryPeriod)
                    {
                        // cached content is too old
                        return false;
                    }

                    CacheLastUpdated = cacheObject.LastUpdated;
                    result = LoadCachedContent(cacheObject);
                }
            }
            catch (FileNotFoundException)
            {
                // No local data, cache is not valid
                return false;
            }
            catch (System.Exception ex)
            {
                // Other errors are only logged; when a file was found it is still deleted below.
                Logger.Warning(this, "Failed to load cached content from file {0}: {1}", CacheFolder + CacheFilename, ex.ToString());
            }

            if (!result && fileExists)
            {
                // we can delete the cache file - any failures at initialisation will be overwritten
                // by initialisation from service - and initialisation failure is handled by the ui - so
                // no access to this model will occur when a cache is trying to be initialised
                await _serialiser.DeleteAsync(CacheFolder + CacheFilename, false);
            }
            return result;
        }

        protected virtual async Task WriteToCache(string contentToCache)
        {
            // Writing null clears the cache instead of storing an empty entry.
            if (contentToCache == null)
            {
                Logger.Debug(this, "WriteToCache: content is null - deleting cache file {0}", CacheFilename);
                await _serialiser.DeleteAsync(CacheFolder + CacheFilename, false);
                return;
            }

            // The timestamp is UTC, matching the age check against DateTime.UtcNow.
            var cacheTarget = new CacheObject(DateTime.UtcNow, contentToCache);
            await _serialiser.SaveAsync(CacheFolder + CacheFilename, cacheTarget);
        }

        protected Newtonsoft.Json.JsonSerializerSettings DefaultSerialiserSettings
        {
            get
            {
                // A new instance on every read, so callers may change it freely.
                return new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            }
        }

        #endregion
    }



    public class CacheObject
    {
        public CacheObject(DateTime lastUpdated, string content)
        {
            this.LastUpdated = lastUpdated;
            this.Content = content;
        }

        public DateTime LastUpdated { get; set; }
        public string Content { get; set; }
    }
}
