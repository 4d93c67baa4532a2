using System.IO;
using System.Runtime.Serialization.Json;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Storage.Private;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Data.Global;


namespace Nokia.InAppAnalytics.Internal.Storage
{
	/// <summary>
	/// Stores app settings data into cache
	/// There is one file per client
	/// </summary>
	class AnalyticsSettingsStore : DataStoreManager
	{
		private const string DirectoryName = @"analytics\settings";
		private const string SearchFormat = @"analytics-settingsdata-*.dat";
		private const string FileTemplate = "analytics-settingsdata-{0}.dat";		
		private const string GlobalDataTemplateParameter = "globaldata";

		private readonly ClientData clientData;


		/// <summary>
		/// Constructs a new instance of the AnalyticsSettingsStore class
		/// </summary>
		/// <param name="clientKey">Client key needed to create related directories to device storage</param>
		/// <param name="clientData">Client data which target data to be serialized</param>
		public AnalyticsSettingsStore(string clientKey, ClientData clientData) :
			base(DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Settings, clientKey, 1)
		{
			this.clientData = clientData;
			// Each client store keeps at most 11 settings files under the shared settings
			// directory.
			Configuration.MaxFileCount = 11;
		}

		/// <summary>
		/// Constructs a new instance of the AnalyticsSettingsStore class which is used to handle global settings.
		/// Creates global settings data file name automatically.
		/// </summary>
		AnalyticsSettingsStore() :
			base(DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Settings, GlobalDataTemplateParameter, 1)
		{
			this.clientData = null;
			Configuration.MaxFileCount = 11;
		}


		/// <summary>
		/// Writes the process-wide global data under the same settings directory, holding the
		/// global data lock so the file matches one consistent state.
		/// </summary>
		public static void SaveGlobalSettings()
		{
			var dataController = DataManager.ProcessGlobalData;
			
			AnalyticsSettingsStore manager;
			lock(dataController.Lock)
			{
				// create manager without client key -> results data file name: analytics-settingsdata-globaldata.dat
				manager = new AnalyticsSettingsStore();
				manager.Cache.CreateCacheFile(dataController, true);
			}
		}

		/// <summary>
		/// Reads the global settings file into the process-wide global data while holding its lock.
		/// </summary>
		public static void LoadGlobalSettings()
		{
			var dataController = DataManager.ProcessGlobalData;

            AnalyticsSettingsStore manager;
            string fileName;


			lock(dataController.Lock)
			{
				// create manager without client key -> results data file name: analytics-settingsdata-globaldata.dat
				manager = new AnalyticsSettingsStore();
				fileName = manager.FileName;

                Private.Store.ReadCacheFile(manager.Configuration.Directory, fileName, dataController);
			}
		}


		/// <summary>
		/// Writes this client's settings under the client lock; a store built without client data
		/// only logs a warning.
		/// </summary>
		public void Save()
		{
			if(clientData != null)
			{
				lock(clientData.Lock)
				{
					Cache.CreateCacheFile(clientData, true);
				}
			}
			else
			{
				LoggingManager.Warn("Settings store doesn't have client data handle");
			}
		}

		public void Load()
		{
			if(clientData != null)
			{
				lock(clientData.Lock)
				{
					string fileName = FileName;
					Store.ReadCacheFile(Configuration.Directory, fileName, clientData);
				}
			}
			else
			{
				LoggingManager.Warn("Settings store doesn't have client data handle");
	
			}
		}


        /// <summary>
        /// Deletes every file in the settings directory, global and per-client alike, and returns
        /// what ClearCache reports.
        /// </summary>
        public static int PurgeAll()
        {
            return Private.Store.ClearCache(DirectoryName);
        }



		/// <summary>
		/// The template filled with the template parameter, e.g. "globaldata" gives
		/// analytics-settingsdata-globaldata.dat.
		/// </summary>
		public string FileName
		{
			get
			{				
				return string.Format(Configuration.FileTemplateFormat, Configuration.TemplateParameter);
			}
		}
	}
}
