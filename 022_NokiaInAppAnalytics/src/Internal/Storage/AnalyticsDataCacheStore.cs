using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Storage.Private;
using Nokia.InAppAnalytics.Internal.Exceptions;
using Nokia.InAppAnalytics.Internal.Logging;


namespace Nokia.InAppAnalytics.Internal.Storage
{
	/// <summary>
	/// Stores analytics data into cache
	/// 
	/// Data files are named per client key.
	/// e.g. analytics-data-0123456789ABCDEF-xx.dat
	/// </summary>
	class AnalyticsDataCacheStore : DataStoreManager
	{
		#region constants

		public const string DirectoryName = @"analytics\cache";
		public const string SearchFormat = @"analytics-data-{0}-*.dat"; // clientKey
		public const string FileTemplate = "analytics-data-{0}-{1}.dat"; // clientKey + random file number

		#endregion

		#region data

		private readonly ClientData clientData; 

		#endregion

		#region constructor
		
		/// <summary>
		/// Constructs a new instance of the AnalyticsDataCacheStore class
		/// </summary>
		/// <param name="clientKey">Client key needed to create related directories to device storage</param>
		/// <param name="cachingConfig">SDK operation mode which target store will operate in</param>
		/// <param name="clientData">Client data which target data to be serialized</param>
		public AnalyticsDataCacheStore(string clientKey, ClientDataCaching cachingConfig, ClientData clientData) :
			base(DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Client, clientKey, cachingConfig.MaximumBundlesInCache)
		{
			this.clientData = clientData;
		}

		#endregion

		#region serialize

		/// <summary>
		/// Writes the pending events as a new bundle, then clears them, all under the client lock
		/// so no event arrives between the write and the clear.
		/// </summary>
		public void Save()
		{
			LoggingManager.InfoEntry(LogCategory.Store);
			
			ClientDataEventContainer controller;			
			lock(clientData.Lock)
			{
				controller = clientData.EventContainer;
				JSONAnalytics jsonData = controller.Json;
				try
				{
					// don't write json data without events to cache
					if(jsonData.Envelope.Events.Count > 0)
					{
						Cache.CreateCacheFile(jsonData, false);
					}
					controller.ClearAllEvents();
				}
				catch(AnalyticsCacheFullException)
				{
					throw;
				}
				catch(Exception ex)
				{
					LoggingManager.Exception(ex);
				}
			}			
			
			LoggingManager.InfoExit(LogCategory.Store);
		}

		/// <summary>
		/// Throws on null input and when the cache is full; any other write failure is only logged,
		/// so the caller cannot tell it failed.
		/// </summary>
		public void Save(JSONAnalytics jsonData)
		{
			LoggingManager.InfoEntry(LogCategory.Store);
			
			if(jsonData == null)
			{
				throw new ArgumentNullException("jsonData");
			}

			try
			{
				// don't write json data without events to cache
				if(jsonData.Envelope.Events.Count > 0)
				{
					Cache.CreateCacheFile(jsonData, false);
				}
			}
			catch(AnalyticsCacheFullException)
			{
				// in this case we don't want to handle it in the internal catch
				// but rather throw it forward
				throw;
			}
			catch(Exception ex)
			{
				LoggingManager.Exception(ex);
			}

			LoggingManager.InfoExit(LogCategory.Store);
		}

		#endregion

		#region methods

		public void MigrateLegacyDataFilesToCurrentClient()
		{
			LoggingManager.InfoEntry(LogCategory.Store);
			Cache.MigrateLegacyDataFilesToCurrentClient();
			LoggingManager.InfoExit(LogCategory.Store);
		}

		/// <summary>
		/// Remove the expired events data from the cache
		/// </summary>
		public int PurgeExpired()
		{
			// Files older than 6 hours that match this client's pattern are deleted.
			int ret = Cache.ClearFilesFromCache(DirectoryName, SearchFormat, 6); // expiration as hours
			return ret;
		}

		#endregion

		#region static deserialize

		/// <summary>
		/// check if cache file exists
		/// </summary>
		/// <param name="cacheFileName">cache file name</param>
		/// <returns>if cache file exists</returns>
		public static bool FileExists(string cacheFileName)
		{
			return Private.Store.FileExists(DirectoryName, cacheFileName);
		}
		
		public static bool DirectoryExists()
		{
			return Private.Store.DirectoryExists(DirectoryName);
		}
		
		/// <summary>
		/// gets list of cache file names for a specific client key
		/// </summary>
		/// <param name="clientKey">the client key</param>
		/// <returns>list of file names (including the search pattern)</returns>
		/// <exception cref="ArgumentNullException">the client key is null</exception>
		public static IList<string> GetCacheFiles(string clientKey)
		{
			if(string.IsNullOrEmpty(clientKey))
			{
				throw new ArgumentNullException("clientKey");
			}

			return Private.Store.GetCacheFiles(DirectoryName,SearchFormat,clientKey);
		}
		

		/// <summary>
		/// Reads events from Store.
		/// </summary>
		/// <param name="cacheFileName">cache file where the events are read from</param>
		/// <returns>json analytics bundle containing the events</returns>
		public static JSONAnalytics LoadCacheFile(string cacheFileName)
		{
			LoggingManager.InfoEntry(LogCategory.Store);
			JSONAnalytics ret = null;
			try
			{ 
				ret = Private.Store.ReadCacheFile<JSONAnalytics>(DirectoryName, cacheFileName);
			}
			catch(Exception ex)
			{
				LoggingManager.Exception(ex);
			}

			LoggingManager.InfoExit(LogCategory.Store, "value read successfully: {0}", ret != null);

			return ret;
		}
		
		/// <summary>
		/// Purges a list of events from Store.
		/// </summary>
		/// <param name="cacheFileNames">the cache file names to purge</param>
		/// <returns>count of files deleted</returns>
		public static int Purge(IEnumerable<string> cacheFileNames)
		{
			return Private.Store.ClearFilesFromCache(DirectoryName, cacheFileNames);
		}

        public static int PurgeAll()
        {
            return Private.Store.ClearCache(DirectoryName);
        }

		#endregion
		
	}
}
