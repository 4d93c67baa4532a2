using System;
using System.Net;
using System.Text;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Requests;
using Windows.System.Threading;

namespace Nokia.Analytics.Internal.Communication
{
	/// <summary>
	/// Handles the network communication needed to upload data to the Analytics server.
	/// 
	/// This class does not manage starting or ending uploads - it is driven by the 
	/// NetworkRequestUploadCoordinator and is state-less (eg not re-useable, create a 
	/// new one, not by resetting). The point of this is to prevent any confusions that
	/// might arise due to network lag resulting in what might be uploaded changing.
	/// So the idea is we upload precisely what we create, and no more.
	/// </summary>
	internal class NetworkRequestUploader
	{
		private readonly JSONAnalytics jsonObject;
		private readonly WebAnalyticsUpload webRequest;
		private readonly NetworkRequestUploadCoordinator parent;

		/// <summary>
		/// Is the uploader in the cancelled state? Cancel() should set this flag. 
		/// It is a one-way switch - certain methods should check this flag and return
		/// without trying to do anything when it is set.
		/// </summary>
		private bool isCancelled = false;
		private ThreadPoolTimer requestTimer;

		/// <summary>
		/// Constructs a network transfer object intended to allow uploading of a Json Analytics object
		/// </summary>
		/// 
		/// <remarks>
		/// <para>
		/// A NetworkRequestUploader is intended to be used from only one application process - it should
		/// not be shared between processes. It is intended to perform one upload only.
		/// </para>
		/// <para>
		/// The provided connection object is created encoded for Nokia Analytics, and have no user-serviceable parts.
		/// Try to change them and you'll end up a very sad little bunny.
		/// </para>
		/// </remarks>
		/// 
		/// <param name="parent">
		/// The parent from which the request was initiated.
		/// (This should have one Analytics object per-process).
		/// </param>
		/// 
		/// <param name="jsonObject">
		/// The Json Analytics object whose data should be sent to the internet.
		/// </param>
		public NetworkRequestUploader(NetworkRequestUploadCoordinator parent, JSONAnalytics jsonObject)
		{
			// Each instance performs exactly one upload; the request and payload are fixed here
			// and never rebuilt.
			isCancelled = false;
			this.parent = parent;
			this.jsonObject = jsonObject;
			var serverAddress = parent.UploadUrl;
			// The cast yields null for a non-HTTP address, and the next line would then throw from
			// the constructor.
			var newWebRequest = WebRequest.Create(serverAddress) as HttpWebRequest;
			newWebRequest.Method = "POST";
			newWebRequest.ContentType = "application/x-www-form-urlencoded";
			// The header must agree with the body, which HandleDataStreamReady always deflates
			// before sending.
			newWebRequest.Headers["Content-Encoding"] = "Deflate";
			webRequest = new WebAnalyticsUpload(newWebRequest, this.jsonObject);
		}

		/// <summary>
		/// Kick-starts a connection - should be called after construction or 
		/// all of the events will be missed.
		/// </summary>
		public void Begin()
		{
			isCancelled = false;
			var urlToUse = parent.UploadUrl;
			try
			{
				// The 20-second timeout covers only obtaining the request stream;
				// HandleDataStreamReady cancels it once the stream is ready. The timer exists before
				// the stream request starts, so a callback that runs at once still finds it.
				requestTimer = ThreadPoolTimer.CreateTimer(onRequestTimeout, TimeSpan.FromSeconds(20));
				webRequest.BeginGetRequestStream(HandleDataStreamReady, this);
			}
			catch (Exception e)
			{
				if (requestTimer != null)
				{
					requestTimer.Cancel();
				}
				// A synchronous failure is reported to the parent at once, as a finished result
				// carrying the exception.
				var result = new NetworkResult(webRequest, e);
				parent.HandleChildComplete(this, result);
			}
		}

		private void onRequestTimeout(ThreadPoolTimer parentTimer)
		{
			// A one-shot timer is cancelled here as well, so its callback does not run again.
			parentTimer.Cancel();
			// A cancelled uploader reports nothing; otherwise the pending request is aborted as
			// Cancel does, so only the timeout is reported.
			if (isCancelled)
			{
				return;
			}
			Cancel();
			var result = new NetworkResult(webRequest, new TimeoutException());
			parent.HandleChildComplete(this, result);
		}

		/// <summary>
		/// Cancels the connection. The intended use of a cancelled connection
		/// is that the caller will receive no completed event.
		/// </summary>
		public void Cancel()
		{
			// The flag is one-way: it is never cleared except by Begin. Once set, response
			// callbacks are dropped, so the parent gets no completion.
			isCancelled = true;
			if (webRequest != null)
			{
				webRequest.AbortIfActive();
			}
		}

		/// <summary>
		/// If we uploaded restricted counters whether or not the network operations succeeded, 
		/// this gives us information on whether or not we should reset the data
		/// 
		/// A counter is uploaded if:
		/// 1. Counters are contained in the structure being uploaded, and
		/// 2. Either the whole operation succeeded, or the part of the operation that could
		///    have sent the restricted counters (ie the first part of it) succeeded
		/// </summary>
		public bool UploadContainedCounters
		{
			get
			{
				// Counts only what the envelope held when the uploader was built, not whether
				// those counters were actually sent.
				return (jsonObject.Envelope.Counters.Count > 0);
			}
		}

		private void HandleDataStreamReady(IAsyncResult asynchronousResult)
		{
			if (requestTimer != null)
			{
				requestTimer.Cancel();
			}
			var keepGoing = true;
			Exception exceptionToReport = null;
			try
			{
				string analytics = JSONAnalytics.JSONAnalyticsToString(jsonObject);
				// The body is a single form field "e" holding the URL-encoded JSON, encoded as
				// UTF-8 to match the form content type.
				byte[] data = Encoding.UTF8.GetBytes("e=" + PlatformWeb.UrlEncode(analytics));
				if (data != null)
				{
					byte[] compressedData;
					compressedData = PlatformCompression.Deflate(data);
					if (compressedData == null)
					{
						throw new System.IO.IOException("Unable to compress the upload");
					}
					webRequest.SetRequestBody(asynchronousResult, compressedData);
					webRequest.BeginGetResponse(HandleResponseReady);
					// Only once the response has been requested does reporting pass to
					// HandleResponseReady; every earlier exit falls through to report below,
					// unless the uploader was cancelled.
					keepGoing = false;
				}
			}
			catch (Exception e)
			{
				exceptionToReport = e;
			}

			if (keepGoing && !isCancelled)
			{
				// The exception may be null here, when the payload bytes were null without any
				// throw.
				var result = new NetworkResult(webRequest, exceptionToReport);
				parent.HandleChildComplete(this, result);
			}
		}

		private void HandleResponseReady(IAsyncResult asyncRequest)
		{
			// Results that arrive after Cancel are discarded.
			if (!isCancelled)
			{
				var result = new NetworkResult(webRequest, asyncRequest);
				parent.HandleChildComplete(this, result);
			}
		}
	}
}
