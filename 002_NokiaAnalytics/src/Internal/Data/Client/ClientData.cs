/*
 * Gathers one client's analytics state into a serializable controller. It holds a set of
 * subordinate data objects, each built with a back-reference to this instance, plus a settings
 * store that persists the DataMember properties and a data cache store for event bundles. The
 * constructor loads saved settings before it creates the cache store and before it applies the
 * caller's ClientInfo, so persisted values are read first and then overridden. Initialization,
 * saving, loading and the upload-complete fan-out all run under Lock, which both stores also take.
 */
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Privacy.Rules;
using Nokia.Analytics.Internal.Storage;
using Nokia.Analytics.Internal.Validation;

namespace Nokia.Analytics.Internal.Data.Client
{
	[DataContract]
	internal class ClientData : DataController
	{
		/// <summary>
		/// Read and written only through IsInitialized under Lock; the first Initialize call sets
		/// it, and nothing here clears it.
		/// </summary>
		private bool isInitialized;
		private readonly EventLoggingRules loggingRules;
		private readonly ClientDataCaching caching;
		private readonly ClientDataSession session;
		private readonly ClientDataCounters counters;
		private readonly ClientDataClientInfo clientInfo;
		private readonly ClientDataUploadPolicies uploadPolicies;
		private readonly ClientDataEventContainer eventContainer;
		private readonly ClientDataPrivacy privacy;
		private readonly ClientDataOverTheAirConfig overTheAirConfig;
		private readonly ClientDataAnonymousConfig anonymousSettings;
		/// <summary>
		/// Not readonly, because the NokiaAccount getter rebuilds it when it is null.
		/// </summary>
		private ClientDataNokiaAccount nokiaAccount;
		private readonly AnalyticsDataCacheStore persistentDataStorage;
		private readonly AnalyticsSettingsStore persistentSettingsStorage;


		public ClientData(ClientInfo clientInfo)
		{
			this.loggingRules = new EventLoggingRules(HandleManager.Handle.ConsentManager);
			this.caching = new ClientDataCaching(this);
			this.session = new ClientDataSession(this);
			this.counters = new ClientDataCounters(this);
			this.uploadPolicies = new ClientDataUploadPolicies(this);
			this.eventContainer = new ClientDataEventContainer(this);
			this.privacy = new ClientDataPrivacy(this);
			this.overTheAirConfig = new ClientDataOverTheAirConfig(this);
			this.anonymousSettings = new ClientDataAnonymousConfig(this);
			this.clientInfo = new ClientDataClientInfo(this);
			this.nokiaAccount = new ClientDataNokiaAccount(clientInfo.Key, this);

			// The settings store constructor writes the client key into Info, and Load relies on
			// Info.ClientKey, so the store must be built before Load runs.
			this.persistentSettingsStorage = new AnalyticsSettingsStore(clientInfo.Key, this);
			this.Load();

			// Built after Load so that MaximumBundlesInCache, which is read once here, reflects
			// any loaded caching and over-the-air values.
			this.persistentDataStorage = new AnalyticsDataCacheStore(clientInfo.Key, this.caching, this);

			// Compares the version loaded from settings with the caller's. Any nonzero result
			// clears the counters collected under the old version, and that clear also saves
			// settings.
			bool sameVersion = ClientInfo.CompareVersions(this.clientInfo.Clone(), clientInfo) == 0;
			if (!sameVersion)
				this.Counters.Clear();

			// The loaded info is replaced by the caller's object only after the comparison. It is
			// then pushed into the event container along with the identifiers.
			this.clientInfo.Set(clientInfo);
			this.eventContainer.ApplyClientInfo(clientInfo);
			this.eventContainer.ApplyIdentifiers();
		}

		/// <summary>
		/// The first call copies the client custom parameters into the event envelope and marks the
		/// instance initialized. Later calls leave state unchanged and pass the new data to
		/// ApiParameterValidation to be checked against this instance. The whole check runs under
		/// Lock, so two concurrent first calls cannot both apply parameters.
		/// </summary>
		public void Initialize(AnalyticsInitializationData initializationData)
		{
			lock (this.Lock)
			{
				if (this.IsInitialized)
				{
					ApiParameterValidation.ThrowExceptionIfInitializationParametersAreDifferent(this, initializationData);
				}
				else
				{
					var json = this.EventContainer.Json;
					json.Envelope.CustomParameters = initializationData.Parameters.ClientCustomParameterData;
					this.IsInitialized = true;
				}
			}
		}

		public void Save()
		{
			lock (this.Lock)
			{
				this.persistentSettingsStorage.Save();
			}
		}

		public void Load()
		{
			lock (this.Lock)
			{
				this.persistentSettingsStorage.Load();
			}
		}

		/// <summary>
		/// Excluded from serialization, like DataCache and IsInitialized; the DataMember properties
		/// below make up the persisted settings.
		/// </summary>
		[IgnoreDataMember]
		public EventLoggingRules LoggingRules
		{
			get
			{
				return this.loggingRules;
			}
		}

		[DataMember]
		public ClientDataAnonymousConfig AnonymousSettings
		{
			get
			{
				return this.anonymousSettings;
			}
		}

		[DataMember]
		public ClientDataOverTheAirConfig OverTheAirConfig
		{
			get
			{
				return this.overTheAirConfig;
			}
		}

		[DataMember]
		public ClientDataPrivacy Privacy
		{
			get
			{
				return this.privacy;
			}
		}

		[DataMember]
		public ClientDataUploadPolicies UploadPolicies
		{
			get
			{
				return this.uploadPolicies;
			}
		}

		[DataMember]
		public ClientDataEventContainer EventContainer
		{
			get
			{
				return this.eventContainer;
			}
		}

		[DataMember]
		public ClientDataCounters Counters
		{
			get
			{
				return this.counters;
			}
		}

		[DataMember]
		public ClientDataSession Session
		{
			get
			{
				return this.session;
			}
		}

		[DataMember]
		public ClientDataCaching Caching
		{
			get
			{
				return this.caching;
			}
		}

		[DataMember]
		public ClientDataClientInfo Info
		{
			get
			{
				return this.clientInfo;
			}
		}

		[DataMember]
		public ClientDataNokiaAccount NokiaAccount
		{
			get
			{
				ClientDataNokiaAccount account;
				lock (this.Lock)
				{
					// Recreated under Lock from the current Info client key, so callers never
					// receive null.
					if (this.nokiaAccount == null)
					{
						this.nokiaAccount = new ClientDataNokiaAccount(clientInfo.ClientKey, this);
					}
					account = this.nokiaAccount;
				}
				return account;
			}
		}

		[IgnoreDataMember]
		public AnalyticsDataCacheStore DataCache
		{
			get
			{
				return this.persistentDataStorage;
			}
		}

		[IgnoreDataMember]
		public bool IsInitialized
		{
			get
			{
				bool isInitialized;
				lock (this.Lock)
				{
					isInitialized = this.isInitialized;
				}
				return isInitialized;
			}
			private set
			{
				lock (this.Lock)
				{
					this.isInitialized = value;
				}
			}
		}

		/// <summary>
		/// Forwards one upload result to the subordinates below while holding Lock, so they apply
		/// it together; NokiaAccount is not among them.
		/// </summary>
		public override void HandleUploadComplete(bool wasSuccessful)
		{
			lock (this.Lock)
			{
				this.caching.HandleUploadComplete(wasSuccessful);
				this.session.HandleUploadComplete(wasSuccessful);
				this.counters.HandleUploadComplete(wasSuccessful);
				this.clientInfo.HandleUploadComplete(wasSuccessful);
				this.uploadPolicies.HandleUploadComplete(wasSuccessful);
				this.eventContainer.HandleUploadComplete(wasSuccessful);
				this.privacy.HandleUploadComplete(wasSuccessful);
				this.overTheAirConfig.HandleUploadComplete(wasSuccessful);
				this.anonymousSettings.HandleUploadComplete(wasSuccessful);
			}
		}

		public override void ClearForTestCode()
		{
			lock (this.Lock)
			{
				this.caching.ClearForTestCode();
				this.session.ClearForTestCode();
				// Counters use Clear rather than a test-only reset, and Clear also triggers a
				// settings save.
				this.counters.Clear();
				this.clientInfo.ClearForTestCode();
				this.uploadPolicies.ClearForTestCode();
				this.eventContainer.ClearForTestCode();
				this.privacy.ClearForTestCode();
				this.overTheAirConfig.ClearForTestCode();
				this.anonymousSettings.ClearForTestCode();
			}
		}
	}
}
