using System.Linq;
using System.Runtime.Serialization;

using System.Collections.Generic;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Exceptions;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Storage;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
	[DataContract]
	class ClientDataCounters : DataSubordinate
	{
		#region data

		private readonly ClientData clientData;

		/// <summary>
		/// Dirty flag. If true, the counters needs to be uploaded or saved to cache.
		/// If false, the counters don't need to be saved or uploaded.
		/// </summary>
		private bool isDirty;

		/// <summary>
		/// If true send of this event store is in progress.
		/// </summary>
		private bool isSendInProgress;

		#endregion

		#region constructor
		public ClientDataCounters(ClientData controller) : base(controller)
		{
			clientData = controller;
		}		
		#endregion

		#region controller members

		/// <summary>
		/// Adds a counter with value 1 or increments the matching one, marks the counters dirty,
		/// then saves the settings after the lock is released.
		/// </summary>
		public void Increment(string screenName, string eventName, int eventType)
		{
			LoggingManager.InfoEntry(LogCategory.ClientData);

			lock(ControllerLock)
			{
				// create new counter. Reuse counter with same data below if one exists.
				var newCounter = new JSONAnalyticsCounter(eventType, screenName, eventName, 1);
			
				var exists = Dictionary.ContainsKey(newCounter);
				if(!exists)
				{
					Dictionary.Add(newCounter, newCounter);
				}
				else
				{
					// The stored instance is used because the key built above is a new object that
					// only compares equal to it.
					newCounter = Dictionary[newCounter];
					newCounter.Increment();				
				}

                IsDirty = true;
			}

			clientData.Save();

			LoggingManager.InfoExit(LogCategory.ClientData);
		}

		/// <summary>
		/// determines if there is space for a new counter in the counters storage
		/// </summary>
		/// <param name="screenName">screen name in which the counter is incremented</param>
		/// <param name="eventName">event name to increment on the screen</param>
		/// <param name="eventType">event type to increment</param>
		/// <returns>true if there is no slot for the counter</returns>
		/// <remarks>note that only counters which are not updates are taken into account</remarks>
		public bool IsFull(string screenName, string eventName, int eventType)
		{
			LoggingManager.InfoEntry(LogCategory.ClientData);

			bool isFull = false;
			
			lock (ControllerLock)
			{
				isFull = Count >= ApiLimitationConstants.MAXIMUM_EVENTS_IN_COUNTERS;
				if(isFull)
				{
					var counter = new JSONAnalyticsCounter(eventType, screenName, eventName);
					isFull = !Dictionary.ContainsKey(counter);
				}
			}

			LoggingManager.InfoExit(LogCategory.ClientData, "ret: {0}", isFull);
            return isFull;
		}

		/// <summary>
		/// Marking dirty after clearing lets the empty state be saved and uploaded.
		/// </summary>
		public void Clear()
		{
			LoggingManager.InfoEntry(LogCategory.ClientData);

			lock(ControllerLock)
			{
				if(dictionary != null)
				{
					dictionary.Clear();
				}

			    IsDirty = true;
			}

			clientData.Save();

			LoggingManager.InfoExit(LogCategory.ClientData);
		}

		/// <summary>
		/// Incremental Count List Creation
		/// </summary>
		public List<JSONAnalyticsCounter> ToList()
		{

			// incremental count list is propared during active session, hence the 
			// list is supposed to contain some counters.

			List<JSONAnalyticsCounter> records = new List<JSONAnalyticsCounter>();
			
			lock(ControllerLock)
			{
				records = Dictionary.Keys.ToList();
			}

			return records;
			
		}
		
		/// <summary>
		/// Serialized with the settings, so counters that still need uploading stay marked after a
		/// restart.
		/// </summary>
		[DataMember]
		public bool IsDirty
		{
			get
			{
				bool ret = false;
				lock(ControllerLock)
				{
					ret = isDirty;
				}
				return ret;
			}

			set
			{
				lock(ControllerLock)
				{
					isDirty = value;
				}
			}
		}

		[IgnoreDataMember]
		public bool IsSendInProgress
		{
			get
			{
				bool ret = false;
				lock(ControllerLock)
				{
					ret = isSendInProgress;
				}
				return ret;
			}

			set
			{
				lock(ControllerLock)
				{
					isSendInProgress = value;
				}
			}
		}

		/// <summary>
		/// True only when counters are enabled, at least one exists, they have changed, and no send
		/// is running.
		/// </summary>
		[IgnoreDataMember]
		public bool IsAppropriateToSend
		{
			get
			{
                bool ret = false;

                lock(ControllerLock)
                {
                    ret = IsAppropriateToCollect;

                    if (ret)
                    {
                        ret = Count > 0;

                        if (ret)
                        {
                            ret = isDirty && !isSendInProgress;
                        }
                    }
                }

				return ret;
			}
		}

		[IgnoreDataMember]
		public bool IsAppropriateToCollect
		{
			get
			{
				bool ret = false;
				lock(ControllerLock)
				{
				    ret = clientData.OverTheAirConfig.IsCounterSupportEnabled;
				}

				return ret;
			}
		}

		[IgnoreDataMember]
		public int Count
		{
			get
			{
				int ret = 0;
				lock(ControllerLock)
				{
					ret = 0;
					if(dictionary != null)
					{
						ret = dictionary.Count;
					}
				}
				return ret;
			}
		}

		#endregion

		#region base class methods

		/// <summary>
		/// A failed upload leaves the counters dirty so they are sent again; the in-progress flag
		/// is always reset.
		/// </summary>
		public override void HandleUploadComplete(bool wasSuccessful)
		{
			LoggingManager.InfoEntry(LogCategory.ClientData,"was dirty: {0}, was successful upload: {1}, was send in progress {2}", isDirty, wasSuccessful, isSendInProgress);

			// counters needs to be save if upload was not successful
			if(wasSuccessful)
			{
				IsDirty = false;
			}

			IsSendInProgress = false;

			LoggingManager.InfoExit(LogCategory.ClientData,"is dirty: {0}, is send in progress {1}",isDirty, isSendInProgress);
		}

		
		#endregion

		/// <summary>
		/// Created on demand because deserialization may leave the field null.
		/// </summary>
		private Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter> Dictionary
		{
			get
			{
				Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter> ret = null;
				lock(ControllerLock)
				{
					if(dictionary == null)
					{
						dictionary = new Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter>();
					}
					ret = dictionary;
				}
				return ret;
			}
		}		

		private Dictionary<JSONAnalyticsCounter,JSONAnalyticsCounter> dictionary = new Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter>();
	}
}
