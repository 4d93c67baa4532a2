/*
 * Persists settings as files in the application storage analytics\settings directory. There is one
 * file per client, written from and read into a ClientData, and one process-wide global file keyed
 * by the fixed globaldata parameter. File names come from FileTemplate filled with the
 * configuration's hashed template parameter. Each load first gives the migration helper the
 * unhashed name built from the raw parameter, then reads the hashed file.
 */
using System.Threading;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Global;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Storage.Private;

namespace Nokia.Analytics.Internal.Storage
{
	internal class AnalyticsSettingsStore : DataStoreManager
	{
		public const PlatformDirectoryFactory.StorageType StorageType = PlatformDirectoryFactory.StorageType.Application;
		private const string DirectoryName = @"analytics\settings";
		private const string SearchFormat = @"analytics-settingsdata-*.dat";
		private const string FileTemplate = @"analytics-settingsdata-{0}.dat";
		private const string GlobalDataTemplateParameter = @"globaldata";

		private readonly ClientData clientData;

		public AnalyticsSettingsStore(string clientKey, ClientData clientData)
			: base(PlatformDirectoryFactory.StorageType.Application, DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Settings, clientKey, 1)
		{
			this.clientData = clientData;
			// Writes the key into ClientData's info, so Load, which builds the legacy name from
			// Info.ClientKey, uses the same key as this store.
			this.clientData.Info.ClientKey = clientKey;
			// Replaces the count of 1 passed to the base constructor.
			this.Configuration.MaxFileCount = 11;
		}

		/// <summary>
		/// Used only by the static global-settings methods. With no ClientData, Save and Load on
		/// such an instance do nothing.
		/// </summary>
		private AnalyticsSettingsStore()
			: base(PlatformDirectoryFactory.StorageType.Application, DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Settings, GlobalDataTemplateParameter, 1)
		{
			this.clientData = null;
			this.Configuration.MaxFileCount = 11;
		}

		public static void SaveGlobalSettings()
		{
			GlobalData globalData = Data.DataManager.ProcessGlobalData;
			lock (globalData.Lock)
			{
				// A new store is built on each call; both global methods take the global data's
				// lock, so they do not run at the same time as each other.
				var persistentSettingsStorage = new AnalyticsSettingsStore();
				persistentSettingsStorage.Cache.CreateCacheFile(globalData);
			}
		}
		public static void LoadGlobalSettings()
		{
			GlobalData globalData = Data.DataManager.ProcessGlobalData;
			lock (globalData.Lock)
			{
				var persistentSettingsStorage = new AnalyticsSettingsStore();
				var fileName = persistentSettingsStorage.FileName;

				AnalyticsSettingsStore.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(persistentSettingsStorage.Configuration.StorageType, persistentSettingsStorage.Configuration.Directory, GlobalDataTemplateParameter, string.Format(FileTemplate, GlobalDataTemplateParameter));

				bool didLoad = false;
				Store.ReadCacheFile(persistentSettingsStorage.Configuration.StorageType, persistentSettingsStorage.Configuration.Directory, fileName, globalData, out didLoad);

				// If consent source is undefined, assume that the consent path is secondary.
				if (didLoad && globalData.Privacy.ConsentSourceType == Privacy.Consent.Source.ConsentSourceType.Undefined)
					globalData.Privacy.ConsentStatus.SecondaryConsentStatus = AnalyticsConsentStatus.OptedOut;
			}
		}

		public void Save()
		{
			if (clientData != null)
			{
				lock (clientData.Lock)
				{
					this.Cache.CreateCacheFile(clientData);
				}
			}
		}
		public void Load()
		{
			if (clientData != null)
			{
				lock (clientData.Lock)
				{
					// The migration helper gets the unhashed name built from the raw client key;
					// the hashed FileName is then read into clientData.
					AnalyticsSettingsStore.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(this.Configuration.StorageType, this.Configuration.Directory, clientData.Info.ClientKey, string.Format(FileTemplate, clientData.Info.ClientKey));

					var fileName = this.FileName;
					Store.ReadCacheFile(this.Configuration.StorageType, this.Configuration.Directory, fileName, clientData);
				}
			}
		}

		public static int PurgeAll()
		{
			// Targets the entire settings directory rather than a single client's file.
			return Store.ClearCache(StorageType, DirectoryName);
		}
		public string FileName
		{
			get
			{
				// TemplateParameter holds the hashed form, so the name comes out as
				// analytics-settingsdata-<hash>.dat.
				var fileName = string.Format(this.Configuration.FileTemplateFormat, this.Configuration.TemplateParameter);
				return fileName;
			}
		}

	}
}
