/*
 * Manages this client's on-disk cache of event bundles in the application storage analytics\cache
 * directory. The instance side writes the event container's pending JSON as a cache file, and it
 * delegates migration and expiry to the underlying cache, which is sized by the caching bundle
 * limit. The static side lets callers check, list, read and purge cache files by name without an
 * instance.
 */
using System;
using System.Collections.Generic;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Storage.Private;

namespace Nokia.Analytics.Internal.Storage
{
	internal class AnalyticsDataCacheStore : DataStoreManager
	{
		public const PlatformDirectoryFactory.StorageType StorageType = PlatformDirectoryFactory.StorageType.Application;
		public const string DirectoryName = @"analytics\cache";
		public const string SearchFormat = @"analytics-data-{0}-*.dat";
		public const string FileTemplate = @"analytics-data-{0}-{1}.dat";

		private readonly ClientData clientData;

		/// <summary>
		/// MaximumBundlesInCache is evaluated once as an int here, so later caching or over-the-air
		/// changes do not reach this store's limit.
		/// </summary>
		public AnalyticsDataCacheStore(string clientKey, ClientDataCaching cachingConfig, ClientData clientData)
			: base(PlatformDirectoryFactory.StorageType.Application, DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Client, clientKey, cachingConfig.MaximumBundlesInCache)
		{
			this.clientData = clientData;
		}

		public void Save()
		{
			// Writing and clearing happen together under the ClientData lock. If the cache is
			// full, the exception propagates before ClearAllEvents, so the events stay in the
			// container.
			lock (clientData.Lock)
			{
				var eventContainer = clientData.EventContainer;
				Save(eventContainer.Json);
				eventContainer.ClearAllEvents();
			}
		}

		public void Save(JSONAnalytics jsonData)
		{
			if (jsonData == null)
				throw new ArgumentNullException("jsonData");

			try
			{
				// An envelope with no events writes no file. Only the cache-full exception reaches
				// the caller.
				if (jsonData.Envelope.Events.Count > 0)
					this.Cache.CreateCacheFile(jsonData);
			}
			catch (AnalyticsCacheFullException)
			{
				throw;
			}
			catch (Exception)
			{
				// Others are swallowed.
			}
		}

		public void MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(string oldFormatAsClientKey)
		{
			// Builds this client's pattern, analytics-data-<client key>-*.dat, and passes it with
			// the store's directory to the shared migration helper.
			var newFormat = string.Format(SearchFormat, clientData.Info.ClientKey);
			AnalyticsDataCacheStore.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(this.Configuration.StorageType, this.Configuration.Directory, clientData.Info.ClientKey, newFormat);
		}
		public void MigrateLegacyDataFilesToCurrentClient()
		{
			this.Cache.MigrateLegacyDataFilesToCurrentClient();
		}

		public int PurgeExpired()
		{
			// Returns the number of files that the cache reports as deleted.
			var numberFilesDeleted = this.Cache.ClearFilesFromCache(AnalyticsDataCacheStore.DirectoryName, AnalyticsDataCacheStore.SearchFormat, 6);
			return numberFilesDeleted;
		}

		public static bool FileExists(string cacheFileName)
		{
			return Store.FileExists(PlatformDirectoryFactory.StorageType.Application, AnalyticsDataCacheStore.DirectoryName, cacheFileName);
		}

		public static bool DirectoryExists()
		{
			return Store.DirectoryExists(PlatformDirectoryFactory.StorageType.Application, AnalyticsDataCacheStore.DirectoryName);
		}

		public static IList<string> GetCacheFiles(string clientKey)
		{
			// Empty keys are rejected as well as null, both with ArgumentNullException.
			if (string.IsNullOrEmpty(clientKey))
				throw new ArgumentNullException("clientKey");

			return Store.GetCacheFiles(PlatformDirectoryFactory.StorageType.Application, DirectoryName, SearchFormat, clientKey);
		}
		public static JSONAnalytics LoadCacheFile(string cacheFileName)
		{
			JSONAnalytics jsonData = null;
			try
			{
				jsonData = Store.ReadCacheFile<JSONAnalytics>(PlatformDirectoryFactory.StorageType.Application, DirectoryName, cacheFileName);
			}
			catch (Exception)
			{
				// Exception can occur when the data file cannot be read, in which case we should return null to inform
				// the caller to purge the file.
			}

			return jsonData;
		}

		public static int Purge(IEnumerable<string> cacheFileNames)
		{
			// Returns the count the store reports; PurgeAll below targets the whole cache
			// directory regardless of client.
			return Store.ClearFilesFromCache(PlatformDirectoryFactory.StorageType.Application, DirectoryName, cacheFileNames);
		}

		public static int PurgeAll()
		{
			return Store.ClearCache(PlatformDirectoryFactory.StorageType.Application, DirectoryName);
		}
	}
}
