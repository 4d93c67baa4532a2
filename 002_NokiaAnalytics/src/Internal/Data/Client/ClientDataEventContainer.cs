/*
 * Holds one client's queue of analytics events in an envelope and guards it with the controller
 * lock it gets through DataSubordinate. Events can be cleared entirely, or cut down to primary
 * data and session start events. ApplyIdentifiers and ApplyClientInfo write identity and client
 * details into the envelope's identifiers, header and common fields.
 * SaveToPersistentStorageAndClear writes the envelope to the client's data cache, builds a metric
 * for that write and empties the queue. Each member takes its lock with Monitor.Enter(lock, ref
 * taken), so the finally block releases only a lock that was actually acquired.
 */
namespace Nokia.Analytics.Internal.Data.Client
{
	using Nokia.Analytics.Internal.Data.Framework;
	using Nokia.Analytics.Internal.Data.Global;
	using Nokia.Analytics.Internal.Metrics;
	using Nokia.Analytics.Internal.Platform;
	using Nokia.Analytics.Internal.Storage;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Threading;

	[DataContract]
	internal class ClientDataEventContainer : DataSubordinate
	{
		private readonly ClientData clientData;
		/// <summary>
		/// The Json setter replaces this whole envelope, so a reference read earlier still points
		/// at the old envelope.
		/// </summary>
		private JSONAnalytics json = new JSONAnalytics();

		public ClientDataEventContainer(ClientData controller) : base(controller)
		{
			this.clientData = controller;
		}

		public void ClearAllEvents()
		{
			bool taken = false;
			try
			{
				Monitor.Enter(this.ControllerLock, ref taken);
				this.Json.Envelope.Events.Clear();
			}
			finally
			{
				if (taken)
				{
					Monitor.Exit(this.ControllerLock);
				}
			}
		}

		public void ClearSecondaryEvents()
		{
			bool taken = false;
			try
			{
				Monitor.Enter(this.ControllerLock, ref taken);
				// Only primary data events and session starts survive; all other events are dropped
				// from the queue.
				List<JSONAnalyticsEvent> mainEvents = new List<JSONAnalyticsEvent>();
				foreach (JSONAnalyticsEvent analyticsEvent in this.Json.Envelope.Events)
				{
					// Order is kept: a queue of SessionStart, another event and then PrimaryData
					// becomes SessionStart followed by PrimaryData.
					if (analyticsEvent.EventType == (int)Enums.InternalEventType.PrimaryDataEvent || analyticsEvent.EventType == (int)Enums.InternalEventType.SessionStartEvent)
					{
						mainEvents.Add(analyticsEvent);
					}
				}
				// A new list replaces the old one instead of removing items in place, so any
				// reference to the previous Events list still sees the dropped events.
				this.Json.Envelope.Events = new List<JSONAnalyticsEvent>(mainEvents);
			}
			finally
			{
				if (taken)
				{
					Monitor.Exit(this.ControllerLock);
				}
			}
		}

	    public void ApplyIdentifiers()
	    {
	        string mobileIdentity = string.Empty;
	        string userIdentity = string.Empty;
	        string userImei = string.Empty;
	        string natAccountId = string.Empty;
	        string ndtd = string.Empty;

	        // Each source is read under its own lock, and that lock is released before the next
	        // one is entered: first the global data, then the client data, then the controller
	        // lock.
	        GlobalData sGData = DataManager.ProcessGlobalData;
	        bool sGTaken = false;
	        try
	        {
	            Monitor.Enter(sGData.Lock, ref sGTaken);
	            mobileIdentity = sGData.Identifiers.RegenerableId.Value;
	            userIdentity = sGData.Identifiers.UserId.Value;
	            userImei = sGData.Telephony.IMEI;
	            ndtd = PlatformInfo.NokiaDeviceTypeDesignator;
	        }
	        finally
	        {
	            if (sGTaken)
	            {
	                Monitor.Exit(sGData.Lock);
	            }
	        }

	        bool cDataTaken = false;
	        try
	        {
	            Monitor.Enter(this.clientData.Lock, ref cDataTaken);
	            natAccountId = this.clientData.NokiaAccount.NokiaAccountId;
	        }
	        finally
	        {
	            if (cDataTaken)
	            {
	                Monitor.Exit(this.clientData.Lock);
	            }
	        }

	        bool taken = false;
	        try
	        {
	            Monitor.Enter(this.ControllerLock, ref taken);

	            // When anonymous, the user, IMEI and account keys are removed and the user
	            // identity in the common fields becomes empty. The mobile identity is still added
	            // below under the app key.
	            if (this.clientData.AnonymousSettings.IsAnonymous)
	            {
	                userIdentity = string.Empty;
                    userImei = string.Empty;
                    natAccountId = string.Empty;
	                this.clientData.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.device.anon");
	                this.clientData.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.device.imei");
	                this.clientData.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.user.noa");
	            }
	            else
	            {
	                this.clientData.EventContainer.Json.Envelope.AddIdentifier("aac.identifier.device.anon", userIdentity);
	                this.clientData.EventContainer.Json.Envelope.AddIdentifier("aac.identifier.device.imei", userImei);
	                // A null or empty account id removes the key instead of adding an empty value;
	                // ndtd follows the same rule below.
	                if (string.IsNullOrEmpty(natAccountId))
	                {
	                    this.clientData.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.user.noa");
	                }
	                else
	                {
	                    this.clientData.EventContainer.json.Envelope.AddIdentifier("aac.identifier.user.noa", natAccountId);
	                }
	            }

	            bool isNdtdAvailable = !string.IsNullOrEmpty(ndtd);
	            if (isNdtdAvailable)
	            {
                    this.clientData.EventContainer.Json.Envelope.AddIdentifier("aac.identifier.device.ndtd", ndtd);
	            }
	            else
	            {
	                this.clientData.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.device.ndtd");
	            }
	            this.clientData.EventContainer.Json.Envelope.AddIdentifier("aac.identifier.app.anon", mobileIdentity);
	            // The common fields get the same values, so after an anonymous pass UserIdentity
	            // is the empty string.
	            this.json.Envelope.CommonFields.MobileIdentity = mobileIdentity;
	            this.json.Envelope.CommonFields.UserIdentity = userIdentity;
	        }
	        finally
	        {
	            if(taken)
                    Monitor.Exit(this.ControllerLock);
	        }
	    }

	    public void ApplyClientInfo(ClientInfo clientInfo)
		{
			bool taken = false;
			try
			{
				Monitor.Enter(this.ControllerLock, ref taken);

				// ClientType is always the literal "app"; the other values are copied from
				// clientInfo, which is dereferenced with no null check.
				this.json.Envelope.Header.ClientType = "app";
				this.json.Envelope.Header.ClientKey = clientInfo.Key;
				this.json.Envelope.CommonFields.ClientName = clientInfo.Name;
				this.json.Envelope.CommonFields.ClientVersion = clientInfo.Version;
			}
			finally
			{
				if (taken)
				{
					Monitor.Exit(this.ControllerLock);
				}
			}
		}

		public MetricEvent SaveToPersistentStorageAndClear()
		{
			MetricEvent storeMetric = null;
			bool taken = false;
			try
			{
				// Monitor is reentrant, so the nested ClearAllEvents call below enters this same
				// lock again without blocking.
				Monitor.Enter(this.ControllerLock, ref taken);
				AnalyticsDataCacheStore dataCacheStore = this.clientData.DataCache;

				MetricType metricType = MetricType.CacheWrite;
				// A full cache does not stop the method: it only changes the metric to
				// CacheOverflow, and the events are still cleared and lost. Any other exception
				// propagates and leaves the events queued.
				try
				{
					dataCacheStore.Save(this.json);
				}
				catch (AnalyticsCacheFullException)
				{
					metricType = MetricType.CacheOverflow;
				}
				// The metric is built before ClearAllEvents runs, so it comes from the envelope as
				// it was saved.
				storeMetric = MetricUtils.PrepareCacheWriteOrOverflowMetric(this.json, metricType);
				this.ClearAllEvents();
			}
			finally
			{
				if (taken)
				{
					Monitor.Exit(this.ControllerLock);
				}
			}

			return storeMetric;
		}

		[DataMember]
		public JSONAnalytics Json
		{
			[DebuggerStepThrough]
			get
			{
				JSONAnalytics __temp__ = null;
				bool taken = false;
				try
				{
					Monitor.Enter(this.ControllerLock, ref taken);
					// The lock covers only reading the field; changes made through the returned
					// envelope happen outside it.
					__temp__ = this.json;
					return __temp__;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(this.ControllerLock);
					}
				}
			}

			[DebuggerStepThrough]
			set
			{
				bool taken = false;
				try
				{
					Monitor.Enter(this.ControllerLock, ref taken);
					this.json = value;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(this.ControllerLock);
					}
				}
			}
		}

		[IgnoreDataMember]
		public int NumberOfEventsInCache
		{
			[DebuggerStepThrough]
			get
			{
				int __temp__ = 0;
				bool taken = false;
				try
				{
					Monitor.Enter(this.ControllerLock, ref taken);
					__temp__ = this.json.Envelope.Events.Count;
					return __temp__;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(this.ControllerLock);
					}
				}
			}
		}
	}
}
