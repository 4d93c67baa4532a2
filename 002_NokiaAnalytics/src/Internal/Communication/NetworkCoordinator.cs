using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Logging;
using System;
using System.Threading;

namespace Nokia.Analytics.Internal.Communication
{
	/// <summary>
	/// Handles the longitudinal network communication needed to initiate uploads, send data,
	/// configure settings and handle OTA vs ota-research over a period. It handles this through
	/// using NetworkRequests, but it does not manage retries/upload availability. The idea 
	/// is that a single instance is used for a process - a new object is generated each time 
	/// when an upload is required (only one upload operation in existence at any time).
	/// 
	/// Essentially this class is the main client interface into the whole network communication
	/// system, being constructed and started by the main loop timer inside the manager which is
	/// itself triggered by calls to Send().
	/// NetworkRequests
	/// </summary>
	internal class NetworkCoordinator
	{
		/// <summary>
		/// Event delegate handler for when the network operation completes - this is
		/// a primary interface into the network system for the caller, informing them 
		/// that the operation succeeded.
		/// </summary>
		public delegate void NetworkOperationCompleted();

		/// <summary>
		/// Event delegate handler for when the network operation is aborted - this is
		/// a primary interface into the network system for the caller, informing them 
		/// that the operation failed in some way.
		/// </summary>
		public delegate void NetworkOperationAborted(Exception exception);

		/// <summary>
		/// When the entire operation has completed, this event is called. Note that it
		/// may be triggered by one thread but read on another. So 'static' statements should
		/// be avoided in the handler.
		/// </summary>
		public event NetworkOperationCompleted Completed;

		/// <summary>
		/// When the entire operation has failed for some reason, this event is called.
		/// </summary>
		public event NetworkOperationAborted Aborted;

		/// <summary>
		/// State indicates where we are in the communication process
		/// </summary>
		private enum State
		{
			/// <summary>
			/// Default state - waiting to to pick an object to upload if relevant.
			/// </summary>
			Beginning,

			/// <summary>
			/// If we have been full cancelled ---we have to mess around with buffer
			/// states after Cancel() and this a mechanism to handle that.
			/// </summary>
			Aborted,

			/// <summary>
			/// Initiate the checkin request process. This can be a check-for-update
			/// or 'just-tell-us-about-updates' and could include config/segmentation updates
			/// </summary>
			ConfiguringForClient,

			/// <summary>
			/// Configuring privacy and consent.
			/// </summary>
			ConfiguringForMetrics,

			/// <summary>
			/// Initiate the upload process
			/// </summary>
			Uploading,

			/// <summary>
			/// Each subsequent request sets this to true when it 
			/// completes - when all buffers in all categories are
			/// completed, this state will be selected.
			/// </summary>
			Complete
		}

		/// <summary>
		/// The parent object handling the top level
		/// </summary>
		private readonly AnalyticsHandle analytics;

		/// <summary>
		/// Information about the current client, used to populate the server addresses
		/// </summary>
		private readonly ClientData clientData;

		/// <summary>
		/// The current internal state
		/// </summary>
		private State currentState;

		/// <summary>
		/// Pointer to our previous buffer state
		/// </summary>
		private NetworkRequest networkRequest;

		/// <summary>
		/// If a network operation is cancelled, we don't exactly know the reason why.
		/// 
		/// For example, the network might have timed out, or the server might be down,
		/// or the code might be corrupted. We can't tell.
		/// 
		/// In the event of a cancellation, we need to know what reason to tag onto the
		/// cancellation event when we invoke the callback. This is because we are possibly
		/// part of a longitudinal process and someone needs a reason as to why our lifetime
		/// has come to an end. Initiators of the request might want to respond in different ways
		/// ( switch to OTA, or if no network then we use default values but if server down we
		/// continue using existing values). Or they may just be interested for debug logging.
		/// 
		/// This variable holds the cancellation reason - or at least our best guess as to 
		/// it, as we go through the process of communicating with the server. Each time a new
		/// object is created we update it if needed.
		/// 
		/// It defaults to a failure for an undefined reason.
		/// </summary>
		private AnalyticsSendStatusArgs.SendingStatus sendingStatusToReportWhenAborted = AnalyticsSendStatusArgs.SendingStatus.FailedOther;

		/// <summary>
		/// Creates a NetworkCoordinator to be associated with an Analytics Handle. The object doesn't allocation
		/// until needed
		/// </summary>
		/// <param name="analytics">The Analytics Handle for the client, containing the events as JSON to be delivered</param>
		public NetworkCoordinator(AnalyticsHandle analytics)
		{
			// Nothing network-related is created here; the request objects are built only as
			// states are entered.
			this.analytics = analytics;
			this.clientData = analytics.Data.ClientSpecificData;
		}

		/// <summary>
		/// Begin the process of network transfer.
		/// 
		/// Finishes initialization of the NetworkCoordinator, and begins the process of talking to the server.
		/// </summary>
		public void Begin()
		{

			lock (clientData.Lock)
			{
				// Monitor locks are re-entrant, so the nested locks taken by the state methods on
				// this same object do not deadlock.
				RunNextState();
			}
		}

		/// <summary>
		/// Cancels the process - when cancelled, the completed event won't be called.
		/// </summary>
		public void Cancel()
		{
			lock (clientData.Lock)
			{
				if (networkRequest != null)
				{
					// Stops the active request. Because a cancelled request raises no event,
					// neither Completed nor Aborted fires afterwards.
					networkRequest.Cancel();
				}
			}
		}

		private void HandleNetworkRequestEvent(NetworkRequest request, NetworkRequest.Event eventType, Exception exceptionInfo)
		{
			lock (clientData.Lock)
			{
				if (eventType == NetworkRequest.Event.Completed)
				{
					// The handler is detached and the field cleared before moving on, so a later
					// Cancel cannot reach a request that has already finished.
					networkRequest.EventHandler -= HandleNetworkRequestEvent;
					networkRequest = null;
					// Completion advances the state machine; an abort instead ends the whole
					// operation.
					RunNextState();
				}
				else if (eventType == NetworkRequest.Event.Aborted)
				{
					networkRequest.EventHandler -= HandleNetworkRequestEvent;
					networkRequest = null;
					ReportAborted(exceptionInfo);
				}
			}
		}

		private void ChangeState(State newState)
		{
			lock (clientData.Lock)
			{
				currentState = newState;
			}
		}

		private void RunNextState()
		{
			lock (clientData.Lock)
			{
				// The switch is keyed by the state just finished: after configuring comes
				// uploading, and after uploading comes completion.
				switch (currentState)
				{
					case State.Beginning:
						HandleStateBeginning();
						break;

					case State.ConfiguringForClient:

						InitiateStateUploading();
						break;

					case State.ConfiguringForMetrics:
						InitiateStateConfiguringMetrics();
						break;

					case State.Uploading:

						HandleStateComplete();
						break;

					case State.Complete:
						// cant get here.
						break;
				}
			}
		}

		/// <summary>
		/// Check and see if we should begin async network ops based on last upload success and time, etc.
		/// 
		/// This function performs network access only and does not do any data preperation for 
		/// data, or anything that is not network related. 
		/// 
		/// Conditions for an upload are:
		/// 
		/// 1) That at least 24hrs has elapsed since the last successful upload, and
		/// 2) That we have at least x events for this app to upload, and
		/// 3) that we have not got a control message saying to pause
		/// 
		/// This lets us group up behaviors so we get a big bundle to upload.
		/// </summary>
		private void HandleStateBeginning()
		{
			var doComplete = true;
			ClientDataUploadPolicies.UploadInitiationStatus status = ClientDataUploadPolicies.UploadInitiationStatus.NothingToUpload;
			lock (clientData.Lock)
			{
				// if it isnt time to upload - then indicate this
				status = clientData.UploadPolicies.CheckUploadInitiationRules();
				switch (status)
				{
					// Only these two outcomes open network access; every other outcome ends the
					// operation without a request.
					case ClientDataUploadPolicies.UploadInitiationStatus.OTAConfigRequestNeeded:
					case ClientDataUploadPolicies.UploadInitiationStatus.OkToSend:
						clientData.UploadPolicies.HandleNetworkAccessBeginning();
						doComplete = false;
						break;
					case ClientDataUploadPolicies.UploadInitiationStatus.NoNetwork:
						// This is the only outcome reported to the app as a no-network failure.
						sendingStatusToReportWhenAborted = AnalyticsSendStatusArgs.SendingStatus.FailedNoNetwork;
						break;
					case ClientDataUploadPolicies.UploadInitiationStatus.SendInProgress:
					case ClientDataUploadPolicies.UploadInitiationStatus.NothingToUpload:
					case ClientDataUploadPolicies.UploadInitiationStatus.KillSwitchEnabled:
					case ClientDataUploadPolicies.UploadInitiationStatus.TooSoonToUpload:
						// These outcomes are expected, so the app is told Success even though
						// Aborted fires and nothing is sent.
						sendingStatusToReportWhenAborted = AnalyticsSendStatusArgs.SendingStatus.Success;
						break;
				}
			}

			// if we havent gotten to a state that allows us to proceed to upload
			// then indicate to the parent network manager that we are done.
			if (doComplete)
			{
				// This runs HandleNetworkAccessEnding even though network access never began on
				// this path.
				ReportAborted();
			}
			else
			{
				if (status == ClientDataUploadPolicies.UploadInitiationStatus.OTAConfigRequestNeeded)
				{
					InitiateStateConfiguringClient();
				}
				else if (status == ClientDataUploadPolicies.UploadInitiationStatus.OkToSend)
				{
					InitiateStateUploading();
				}
			}
		}

		private void HandleStateComplete()
		{
			ReportComplete();
		}

		private void InitiateStateConfiguringClient()
		{
			lock (clientData.Lock)
			{
				// The request registers its handler and the state is set before Begin, so an event
				// raised synchronously inside Begin already finds the correct state.
				networkRequest = new NetworkRequestConfigurator(analytics);
				networkRequest.EventHandler += HandleNetworkRequestEvent;
				ChangeState(State.ConfiguringForClient);
				networkRequest.Begin();
			}
		}

		private void InitiateStateUploading()
		{
			lock (clientData.Lock)
			{
				networkRequest = new NetworkRequestUploadCoordinator(analytics);
				networkRequest.EventHandler += HandleNetworkRequestEvent;
				ChangeState(State.Uploading);
				networkRequest.Begin();
			}
		}

		private void InitiateStateConfiguringMetrics()
		{
		}
		
		private void ReportComplete()
		{
			ChangeState(State.Complete);
			clientData.UploadPolicies.HandleNetworkAccessEnding();
			// Copying the delegate to a local avoids a race where the last handler is removed
			// between the null check and the call.
			var eventHandler = Completed;
			if (eventHandler != null)
			{
				eventHandler();
			}
		}

		private void ReportAborted(Exception exceptionInfo = null)
		{
			// The send status comes from sendingStatusToReportWhenAborted; after a request-level
			// abort this is still FailedOther unless an earlier step changed it.
			ChangeState(State.Aborted);
			clientData.UploadPolicies.HandleNetworkAccessEnding();
			// The status report is queued on the handle before Aborted fires, so it is sent even
			// when no handler is attached.
			ReportSendingFailure();
			var eventHandler = Aborted;
			if (eventHandler != null)
			{
				eventHandler(exceptionInfo);
			}
		}

		/// <summary>
		/// Sends a message to our tunnel to tell us to fire off a 
		/// AnalyticsSendStatusArgs message, so our caller will get the
		/// information about whether or not the send might flush immediately
		/// or later
		/// </summary>
		private void ReportSendingFailure()
		{
			// Reports the best-guess reason collected during the process, not one derived from the
			// exception.
			AnalyticsSendStatusArgs asyncStatusArgs = new AnalyticsSendStatusArgs(sendingStatusToReportWhenAborted);
			analytics.QueueReportSendingComplete(asyncStatusArgs);
		}
	}
}
