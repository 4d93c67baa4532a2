/*
 * Applies a change to anonymous mode while holding the client data lock, then asks Analytics to
 * react when the state counts as changed. The constructor taking a Boolean records an API request
 * to set anonymous mode, while the one without it stands for a change in OTA configuration. Both
 * paths run synchronously through PerformTask.
 */
using System;

using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks
{
	// ================================= CLASS ======================================
	internal class TaskAnonymousPropagator : TaskAnalyticsSynchronous
	{
		#region Data Members (2)

		private readonly Boolean anonymousMode;
		private readonly OperationType operationType;

		private enum OperationType
		{
			ChangeInClientSetting,
			ChangeInOTAConfigSetting
		}

		#endregion Data Members

		#region Constructors (2)

		public TaskAnonymousPropagator(Analytics analytics)
			: base(analytics, Framework.TaskType.AnonymousPropagator)
		{
			this.anonymousMode = false;

			// On this path anonymousMode is only logged and is never written to the settings.
			this.operationType = OperationType.ChangeInOTAConfigSetting; 
		}

		public TaskAnonymousPropagator(Analytics analytics, Boolean anonymousMode)
			: base(analytics, Framework.TaskType.AnonymousPropagator)
		{
			this.anonymousMode = anonymousMode;

			this.operationType = OperationType.ChangeInClientSetting;
		}

		#endregion Constructors

		#region Methods (3)

		protected override void PerformTask()
		{
			LoggingManager.InfoEntry(LogCategory.Tasks, "{0}, anonymousMode: {1}", ToString(), anonymousMode);

			var clientData = Analytics.Data.ClientSpecificData;
			Boolean anonymousModeChanged = false;

			// The read, the write, the save and the state-change call all happen under
			// clientData.Lock, so another task taking that lock cannot interleave with them.
			lock (clientData.Lock)
			{
				switch (operationType)
				{
					case OperationType.ChangeInClientSetting:
						anonymousModeChanged = HandleChangeInClientSetting(clientData);
						break;

					case OperationType.ChangeInOTAConfigSetting:
						anonymousModeChanged = HandleChangeInOTAConfig(clientData);
						break;

				}

				if (anonymousModeChanged)
				{
					Analytics.HandleAnonymousModeStateChange();
				}
			}

			LoggingManager.InfoExit(LogCategory.Tasks, "{0}, anonymousMode: {1}", ToString(), anonymousMode);
		}

		private Boolean HandleChangeInClientSetting(ClientData clientData)
		{
			// IsAnonymous is read before and after writing the API flag, so a change counts only
			// when the effective value flips: false then true returns true, while true then true
			// returns false.
			Boolean isAnonymousOriginally = Analytics.PrivacyInfo.IsAnonymous;

			clientData.AnonymousSettings.IsAnonymousViaApi = anonymousMode;

			Boolean isAnonymousNow = Analytics.PrivacyInfo.IsAnonymous;

			Boolean changeApplied = (isAnonymousOriginally != isAnonymousNow);

			LoggingManager.InfoEntry(LogCategory.Tasks, "isAnonymousOriginally: {0}, isAnonymousNow: {1}, changeApplied: {2}", isAnonymousOriginally, isAnonymousNow, changeApplied);

			// The settings are saved even when no change was applied.
			clientData.Save();

			return changeApplied;
		}

		private Boolean HandleChangeInOTAConfig(ClientData clientData)
		{
			// Always reports a change, so every OTA-config run calls
			// HandleAnonymousModeStateChange.
			return true;
		}

		#endregion Methods
	}
}
