/*
 * Holds one client's analytics state by composing eight sub-handlers that each receive this
 * controller and share its single Lock. Consent, upload-complete and test-clear notifications are
 * passed to all of them in a fixed order while that lock is held. Construction must run in order:
 * the sub-handlers first, then the settings store and Load, then the event cache store, which
 * reads the caching handler's bundle limit, and last the stored client identity is compared with
 * the new one. Initialize fills the event envelope only once; later calls only check that their
 * parameters match.
 */
using System;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using System.Runtime.Serialization;
using System.Threading;
using Nokia.InAppAnalytics.Internal.Storage;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Validation;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
	[DataContract]
	class ClientData : DataController
	{
		#region data

		/// <summary>
		/// Read and written only through IsInitialized, which takes Lock. It has no DataMember
		/// attribute, so it is not serialized and every new instance starts as false.
		/// </summary>
		private bool isInitialized;

		/// <summary>
		/// Data and logic for event caching
		/// </summary>
		private readonly ClientDataCaching caching; 

		/// <summary>
		/// Data and logic for client session
		/// </summary>
		private readonly ClientDataSession session;

		/// <summary>
		/// Data and logic for counters
		/// </summary>
		private readonly ClientDataCounters counters;

		private readonly ClientDataClientInfo clientInfo;

		/// <summary>
		/// Data and logic for upload policies
		/// </summary>
		private readonly ClientDataUploadPolicies uploadPolicies;

		/// <summary>
		/// Data and logic for event container
		/// </summary>
		private readonly ClientDataEventContainer eventContainer;

		private readonly ClientDataOverTheAirConfig overTheAirConfig;

		private readonly ClientDataAnonymousConfig anonymousSettings;

		/// <summary>
		/// Instance of cache store for events
		/// </summary>
		private readonly AnalyticsDataCacheStore persistentDataStorage;

		/// <summary>
		/// Instance of cache store for settings
		/// </summary>
		private readonly AnalyticsSettingsStore persistentSettingsStorage;
		
		#endregion

		#region constructor

		public ClientData(ClientInfo clientInfo)
		{
			LoggingManager.InfoEntry(LogCategory.ClientData,"Client: {0}",clientInfo);
			
			caching = new ClientDataCaching(this);
			session = new ClientDataSession(this);
			counters = new ClientDataCounters(this);
			uploadPolicies = new ClientDataUploadPolicies(this);
			eventContainer = new ClientDataEventContainer(this);
			overTheAirConfig = new ClientDataOverTheAirConfig(this);
			anonymousSettings = new ClientDataAnonymousConfig(this);
			this.clientInfo = new ClientDataClientInfo(this);

			// Created before Load, because Load only delegates to this store; Counters.Clear below
			// also saves through it, so it must exist by then.
			persistentSettingsStorage = new AnalyticsSettingsStore(clientInfo.Key, this);
			Load();

			// Built after Load has run, so the maximum bundle count taken from caching is read
			// after loading.
			persistentDataStorage = new AnalyticsDataCacheStore(clientInfo.Key, caching, this);

			// If client name or version changes clear all the existing counters as they are no longer valid.
			var newClientInfo = clientInfo;
			// Cloned before Set replaces the wrapped ClientInfo, so the comparison sees the values
			// held before this call.
			var existingClientInfo = this.clientInfo.Clone();
			if(ClientInfo.CompareVersions(existingClientInfo, newClientInfo) != 0)
			{
				// Clear also marks the counters dirty and calls Save, so the cleared state is
				// written to settings right away.
				Counters.Clear();
			}			
			// Stores the caller's ClientInfo object itself as the new identity.
			this.clientInfo.Set(clientInfo);

			// set clients general info to be send to server along with events
			// so that these are not neede to include per one event
			eventContainer.ApplyClientInfo(clientInfo);

			// apply global identifiers
			eventContainer.ApplyIdentifiers();
						
			LoggingManager.InfoExit(LogCategory.ClientData);
		}


		public void Initialize(AnalyticsInitializationData initializationData)
		{		
			LoggingManager.InfoEntry(LogCategory.ClientData,"isInitialized: {0}",isInitialized);
			// A monitor lock is re-entrant, so the nested lock that IsInitialized takes on the
			// same thread does not block.
			lock(Lock)
			{
				if(IsInitialized)
				{
					// make sure no initialization parameter need to be set because they would
					// be discarded in this method because ClientData was already initialized
					ApiParameterValidation.ThrowExceptionIfInitializationParametersAreDifferent(this, initializationData);
				} 
				else
				{
					var json = EventContainer.Json;

					// add telephony info to envelope
					json.Envelope.CommonFields.HomeMCC = initializationData.TelephonyProperties.HomeMcc;
					json.Envelope.CommonFields.HomeMNC = initializationData.TelephonyProperties.HomeMnc;
					json.Envelope.CommonFields.Home_MCC_MNC = initializationData.TelephonyProperties.HomeMccMnc;
					
					// Cell fields are written only when the cell MCC/MNC string differs from the
					// home one; when the two strings are equal, the cell fields keep whatever they
					// held before.
					if(String.Compare(initializationData.TelephonyProperties.HomeMccMnc, initializationData.TelephonyProperties.CellMccMnc, StringComparison.InvariantCulture) != 0)
					{
                        json.Envelope.CommonFields.CellMCC = initializationData.TelephonyProperties.CellMcc;
						json.Envelope.CommonFields.CellMNC = initializationData.TelephonyProperties.CellMnc;
                        json.Envelope.CommonFields.Cell_MCC_MNC = initializationData.TelephonyProperties.CellMccMnc;
					}

					// client custom parameters
					json.Envelope.CustomParameters = initializationData.Parameters.ClientCustomParameterData;

					// Set last, so an exception while filling the envelope leaves the instance
					// uninitialized and a later call runs this whole branch again.
					IsInitialized = true;
				}
			}
			LoggingManager.InfoExit(LogCategory.ClientData);
		}


		#endregion
        
		#region persistancy to app data

		/// <summary>
		/// Holds Lock for the whole write, the same lock that the notification fan-outs below take.
		/// </summary>
		public void Save()
		{
			lock(Lock)
			{
				persistentSettingsStorage.Save();
			}
		}

		public void Load()
		{
			lock(Lock)
			{
				persistentSettingsStorage.Load();
			}
		}

		#endregion

		#region persistant data and its sub handlers

		/// <summary>
		/// These eight getters return the readonly sub-handlers created in the constructor; as data
		/// members they make up the serialized contract of ClientData.
		/// </summary>
		[DataMember]
		public ClientDataAnonymousConfig AnonymousSettings
		{
			get{ return anonymousSettings; }
		}
		
		[DataMember]
		public ClientDataOverTheAirConfig OverTheAirConfig
		{
			get { return overTheAirConfig; }
		}

		[DataMember]
		public ClientDataUploadPolicies UploadPolicies
		{
			get { return uploadPolicies; }
		}

		[DataMember]
		public ClientDataEventContainer EventContainer
		{
			get { return eventContainer; }
		}

		[DataMember]
		public ClientDataCounters Counters
		{
			get { return counters; }
		}

		[DataMember]
		public ClientDataSession Session
		{
			get { return session; }
		}
		
		[DataMember]
		public ClientDataCaching Caching
		{
			get { return caching; }
		}

		[DataMember]
		public ClientDataClientInfo Info
		{
			get { return clientInfo; }
		}

		#endregion

		#region public property table

		/// <summary>
		/// Excluded from the contract, so the event cache store is never written with the settings
		/// data.
		/// </summary>
		[IgnoreDataMember]
		public AnalyticsDataCacheStore DataCache
		{
			get{ return persistentDataStorage; }
		}	

	    [IgnoreDataMember]
		public bool IsInitialized
		{
			get
			{
				bool ret = false;
				lock(Lock)
				{
					ret = isInitialized;
				}
				return ret;
			}

			private set
			{
				lock(Lock)
				{
					isInitialized = value;
				}
			}
		}

		#endregion

		#region base class methods

		/// <summary>
		/// Each sub-handler gets the new status in this order inside one lock, so no other holder
		/// of Lock sees a partly updated set.
		/// </summary>
		public override void HandleConsentStateChanged(AnalyticsConsentStatus consentStatus)
		{
			lock(Lock)
			{
				caching.HandleConsentStateChanged(consentStatus);
				session.HandleConsentStateChanged(consentStatus);
				counters.HandleConsentStateChanged(consentStatus);
				clientInfo.HandleConsentStateChanged(consentStatus);
				uploadPolicies.HandleConsentStateChanged(consentStatus);
				eventContainer.HandleConsentStateChanged(consentStatus);
                overTheAirConfig.HandleConsentStateChanged(consentStatus);
				anonymousSettings.HandleConsentStateChanged(consentStatus);
			}
		}

		/// <summary>
		/// Same fan-out as for consent changes; for example, counters clear their dirty flag only
		/// on success and always reset their send-in-progress flag.
		/// </summary>
		public override void HandleUploadComplete(bool wasSuccessful)
		{
			lock(Lock)
			{
			    caching.HandleUploadComplete(wasSuccessful);
			    session.HandleUploadComplete(wasSuccessful);
			    counters.HandleUploadComplete(wasSuccessful);
			    clientInfo.HandleUploadComplete(wasSuccessful);
			    uploadPolicies.HandleUploadComplete(wasSuccessful);
			    eventContainer.HandleUploadComplete(wasSuccessful);
                overTheAirConfig.HandleUploadComplete(wasSuccessful);
				anonymousSettings.HandleUploadComplete(wasSuccessful);
			}
		}

		/// <summary>
		/// Counters are reset with Clear rather than ClearForTestCode, so they are also marked
		/// dirty and the settings are saved.
		/// </summary>
		public override void ClearForTestCode()
		{
			lock(Lock)
			{
				caching.ClearForTestCode();
				session.ClearForTestCode();
				counters.Clear();
                clientInfo.ClearForTestCode();
                uploadPolicies.ClearForTestCode();
                eventContainer.ClearForTestCode();
                overTheAirConfig.ClearForTestCode();
				anonymousSettings.ClearForTestCode();
			}
		}

		#endregion
	}
}
