using System;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Logging;

namespace Nokia.Analytics.Internal.Communication
{
	/// <summary>
	/// NetworkRequest is a specialized, abstract (non-instantiable) implementation of NetworkTransfer.
	/// 
	/// Its role is to split off the generic interface provided by NetworkTransfer into a
	/// job-specific interface that can both be re-used to do related jobs, and to minimize the amount of
	/// code needed to support in NetworkCoordinator. It can be pictured as an atomic mission (download
	/// config, upload data, resume previous upload, etc).
	/// 
	/// It presents three key interfaces - construction and Begin() to start the mission, and Cancel() to abort the process.
	/// 
	/// The network coordinator decides which requests should be run, Cancelling subordinates if needed, starting request after request. 
	/// 
	/// Two types of requests are assumable:
	/// 
	/// 1) Request for configuration updates - if we havent check the server in X number of days, we will need to 
	///    configure to honour DPA and OTA rules, 
	///    
	/// 2) A request for data upload - the interval must have been open long enough for us to go again and we
	///    must have enough events to make us worthwhile.
	/// 
	/// 3) A request to update segmentation and/or cached privacy messages.
	/// 
	/// Note that although the network coordinator chooses individual NetworkRequest objects, there is nothing
	/// to prevent multiple coordinators talking independently to each other - hence when we update config we should
	/// take a global lock - that is, on the process' GlobalSettings (in Framework). This will help keep the
	/// code thread-safe.
	///  
	/// Usage: construct the request. After this:
	/// 
	/// 1) call Begin() to initiate a request -  (optionally - Config) - Upload 
	/// 2) call Cancel() to abort the whole process (no events emitted)
	/// 
	/// We use .NET events to model network behaviour. Callers can register a delegate for the
	/// completed or aborted event, which occur in the following circumstances:
	/// 
	/// i) Completed:
	/// 
	/// Receiver receives a complete file (and in addition, if we are receiving a
	/// config file or other text file, we will also split the file into its separate
	/// items and save the record of those).
	/// 
	/// ii) Aborted:
	/// 
	/// An unrecoverable error occurs or the file can't be saved, or for any other reason.
	/// 
	/// Errors are delegated to the client so that control of the retry mechanism,
	/// or notification to the user about an error, can be decided by the client.
	/// This component doesn't care how long you sit there retrying, or whether you just save
	/// it for later.
	/// </summary>
	internal abstract class NetworkRequest
	{
		public enum Event
		{
			Starting,
			Aborted,
			Completed
		}

		public delegate void NetworkEventHandler(NetworkRequest request, Event eventType, Exception exceptionInfo);

		public event NetworkEventHandler EventHandler;

		/// <summary>
		/// After calling Begin() on a network request, it will initiate the
		/// network transfer. When finished it will call the Completed event
		/// handler, or the Aborted event handler for a multitude of reasons.
		/// </summary>
		public abstract void Begin();

		/// <summary>
		/// Cancels all in-progress communications but does not 
		/// cause the Aborted or Completed event delegates to be informed.
		/// </summary>
		public abstract void Cancel();

		/// <summary>
		/// Because network requests communicate with network addresses under the clients control,
		/// it is possible that server reconfiguration could lead to us talking to different places
		/// at different times. The network requests therefore try to keep track of which client
		/// they are talking to, to allow reflection in the network coordinator.
		/// </summary>
		public string CurrentClient
		{
			get
			{
				// Reads from the copy taken at construction, so later client reconfiguration does
				// not change the answer.
				return ClientInfo.Key;
			}
		}

		/// <summary>
		/// Guards the reporting of events to the registered handlers.
		/// </summary>
		private readonly object locker = new object();

		/// <summary>
		/// The Analytics Handle used to construct this request.
		/// </summary>
		private readonly AnalyticsHandle analytics;

		/// <summary>
		/// Current client info. Since we dont know what client we are talking to
		/// until we start to talk to the server (until that time it could change due to
		/// client configuration) we copy the ClientInfo at initiation and orient around this
		/// copy.
		/// </summary>
		private readonly ClientInfo clientInfo;

		/// <summary>
		/// Quick access to client specific data
		/// </summary>
		private readonly ClientData clientData;

		/// <summary>
		/// Set once an Aborted or Completed event has been reported.
		/// </summary>
		private bool completed;

		/// <summary>
		/// Use this accessor to get our client info. It won't be null.
		/// </summary>
		protected ClientInfo ClientInfo
		{
			get
			{
				return clientInfo;
			}
		}

		/// <summary>
		/// Use this accessor to get our client data object which contains our configuration
		/// and data generation objects. It won't be null.
		/// </summary>
		protected ClientData ClientData
		{
			get
			{
				return clientData;
			}
		}

		/// <summary>
		/// Supplies event as handed to constructor as a parameter. 
		/// Won't be null.
		/// </summary>
		protected AnalyticsHandle Analytics
		{
			get
			{
				return analytics;
			}
		}

		/// <summary>
		/// Builds an internal request from an Analytics Handle,
		/// ready for Begin() to be called on it. 
		/// </summary>
		/// 
		/// <param name="analytics">
		/// The event object describing the event data and the URL to
		/// send it to.
		/// </param>
		protected NetworkRequest(AnalyticsHandle analytics)
		{
			this.analytics = analytics;
			// The client info is cloned so the request keeps the client it started with, even if
			// the client is reconfigured mid-transfer.
			this.clientInfo = analytics.Data.ClientSpecificData.Info.Clone();
			this.clientData = analytics.Data.ClientSpecificData;
		}

		protected NetworkRequest(ClientData data)
		{
			// Requests built from client data alone have no handle, so Analytics returns null for
			// them.
			this.analytics = null;
			this.clientInfo = data.Info.Clone();
			this.clientData = data;
		}

		/// <summary>
		/// Reports to inheriting classes that an event has occurred. Takes care of calling the
		/// delegates, using a proper locking mechanism, etc.
		/// 
		/// Inheriting classes should use this function to report whether they are starting, ending
		/// or any other such thing.
		/// </summary>
		protected void ReportEvent(Event eventType, Exception exceptionInfo = null)
		{
			// Holding the lock while handlers run makes reports from different threads reach the
			// handlers one at a time.
			lock (locker)
			{
				var handlers = EventHandler;
				// Starting clears the flag, and Aborted or Completed sets it; each report
				// overwrites the previous value.
				completed = (eventType == Event.Aborted) || (eventType == Event.Completed);
				if (handlers != null)
				{
					handlers(this, eventType, exceptionInfo);
				}
			}
		}
	}

}
