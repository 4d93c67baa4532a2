/*
 * Tracks usage counts per screen, event and type, and whether those counts need uploading.
 * Increment and Clear change the counts, mark them dirty and persist settings through ClientData.
 * IsAppropriateToSend lets an upload go ahead only when over-the-air counter support is on, at
 * least one counter exists, the counts are dirty and no send is in flight. HandleUploadComplete
 * then resets the flags.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Data.Client
{
	[DataContract]
	internal class ClientDataCounters : DataSubordinate
	{
		private readonly ClientData clientData;
		private bool isDirty;
		private bool isSendInProgress;
		/// <summary>
		/// Maps each counter to itself, so a probe built from screen, event and type can retrieve
		/// the stored instance to increment.
		/// </summary>
		private Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter> dictionary = new Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter>();

		public ClientDataCounters(ClientData controller)
			: base(controller)
		{
			clientData = controller;
		}

		public void Increment(string screenName, string eventName, int eventType)
		{
			lock (this.ControllerLock)
			{
				// The probe starts at 1, so when no equal key exists it is stored as is and counts
				// this first occurrence.
				var targetCounter = new JSONAnalyticsCounter(eventType, screenName, eventName, 1);
				var entryExists = this.Dictionary.ContainsKey(targetCounter);

				if (!entryExists)
				{
					this.Dictionary.Add(targetCounter, targetCounter);
				}
				else
				{
					targetCounter = this.Dictionary[targetCounter];
					targetCounter.Increment();
				}

				this.IsDirty = true;
			}
			// Saved outside the counter lock, after the change has been recorded.
			clientData.Save();
		}

		public bool IsFull(string screenName, string eventName, int eventType)
		{
			bool isFull = false;

			lock (this.ControllerLock)
			{
				// Full only at or above the limit, and only for a counter that is not yet present.
				// Example: with a limit of 100 and 100 stored counters, a new screen/event pair is
				// full, while an existing one can still be incremented.
				isFull = this.Count >= ApiLimitationConstants.MAXIMUM_EVENTS_IN_COUNTERS;

				if (isFull)
				{
					var targetCounter = new JSONAnalyticsCounter(eventType, screenName, eventName);
					isFull = !this.Dictionary.ContainsKey(targetCounter);
				}
			}

			return isFull;
		}

		public void Clear()
		{
			lock (this.ControllerLock)
			{
				if (this.dictionary != null)
					this.dictionary.Clear();

				// Clearing also marks the state dirty and saves, even when nothing was stored.
				this.IsDirty = true;
			}
			clientData.Save();
		}

		public List<JSONAnalyticsCounter> ToList()
		{
			List<JSONAnalyticsCounter> list = new List<JSONAnalyticsCounter>();

			lock (this.ControllerLock)
			{
				// Returns a new list of the keys taken under the lock, not the live dictionary.
				list = this.Dictionary.Keys.ToList();
			}

			return list;
		}

		private Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter> Dictionary
		{
			get
			{
				Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter> dictionary;

				lock (this.ControllerLock)
				{
					// Rebuilds the dictionary when the field is null, so callers of this property
					// never see null; Count and Clear check the field directly instead.
					if (this.dictionary == null)
						this.dictionary = new Dictionary<JSONAnalyticsCounter, JSONAnalyticsCounter>();
					dictionary = this.dictionary;
				}

				return dictionary;
			}
		}

		[DataMember]
		public bool IsDirty
		{
			get
			{
				bool isDirty;
				lock (this.ControllerLock)
				{
					isDirty = this.isDirty;
				}
				return isDirty;
			}
			set
			{
				lock (this.ControllerLock)
				{
					this.isDirty = value;
				}
			}
		}

		[IgnoreDataMember]
		public bool IsSendInProgress
		{
			get
			{
				bool isSendInProgress;
				lock (this.ControllerLock)
				{
					isSendInProgress = this.isSendInProgress;
				}
				return isSendInProgress;
			}
			set
			{
				lock (this.ControllerLock)
				{
					this.isSendInProgress = value;
				}
			}
		}

		[IgnoreDataMember]
		public bool IsAppropriateToSend
		{
			get
			{
				bool isAppropriateToSend = false;
				lock (this.ControllerLock)
				{
					// Each condition is checked only if the previous one passed.
					isAppropriateToSend = this.IsAppropriateToCollect;

					if (isAppropriateToSend)
					{
						isAppropriateToSend = this.Count > 0;
						if (isAppropriateToSend)
						{
							isAppropriateToSend = this.isDirty && !this.isSendInProgress;
						}
					}
				}
				return isAppropriateToSend;
			}
		}

		[IgnoreDataMember]
		public bool IsAppropriateToCollect
		{
			get
			{
				bool isAppropriate = false;
				lock (this.ControllerLock)
				{
					isAppropriate = this.clientData.OverTheAirConfig.IsCounterSupportEnabled;
				}
				return isAppropriate;
			}
		}

		[IgnoreDataMember]
		public int Count
		{
			get
			{
				int count;
				lock (this.ControllerLock)
				{
					count = 0;
					if (this.dictionary != null)
						count = this.dictionary.Count;
				}
				return count;
			}
		}

		public override void HandleUploadComplete(bool wasSuccessful)
		{
			if (wasSuccessful)
			{
				// Only a successful upload clears dirty. The in-progress flag is reset either way,
				// so a failed send can be attempted again.
				this.IsDirty = false;
			}
			this.IsSendInProgress = false;
		}
	}
}
