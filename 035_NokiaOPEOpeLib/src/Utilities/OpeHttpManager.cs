/*
 * Runs one HTTP request asynchronously with a one-shot timeout. The constructor builds the request
 * and, for POST or PUT, the form fields; Execute then either writes the form body before asking
 * for the response or asks for the response at once. The timer is armed once the response is
 * pending, and if it fires before BeginResponse it aborts the request, so the response callback
 * completes with a WebException. Success and failure both reach subscribers through
 * ResponseComplete, raised on the callback thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace Nokia.OPE.OpeLib.Utilities
{
	public class OpeHttpManager
	{
		public OpeHttpManager(Uri requestUri,
							  string method,
							  string authHeader,
							  params KeyValuePair<string, string>[] postValues)
			: this(requestUri, method, postValues)
		{
			// The header is added only for a non-empty value, after the chained constructor has
			// created the request.
			if (!string.IsNullOrEmpty(authHeader))
			{
				_Request.Headers["Authorization"] = authHeader;
			}
		}

		public OpeHttpManager(Uri requestUri,
							  string method,
							  params KeyValuePair<string, string>[] postValues)
		{
			_Request = (HttpWebRequest)WebRequest.Create(requestUri);
			// The method is upper-cased so the ordinal "POST" and "PUT" checks here and in Execute
			// match whatever casing the caller passed.
			_Request.Method = method.ToUpperInvariant();
			_RequestCompleted = false;
			// The timer is created idle; it first runs when Execute or BeginRequest calls Change.
			_Timer = new Timer(Timer_Tick);

			if (string.CompareOrdinal(_Request.Method, "POST") == 0 || string.CompareOrdinal(_Request.Method, "PUT") == 0)
			{
				_Request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
				// PostValues exists only for POST and PUT and stays null for other methods; a
				// repeated key makes Add throw out of the constructor.
				PostValues = new Dictionary<string, string>();

				if (postValues != null && postValues.Length > 0)
				{
					foreach (var postValue in postValues)
					{
						PostValues.Add(postValue.Key, postValue.Value);
					}
				}
			}
		}

		public event HttpResponseCompleteEventHandler ResponseComplete;

		public delegate void HttpResponseCompleteEventHandler(HttpResponseCompleteEventArgs e);

		public Dictionary<string, string> PostValues { get; private set; }

		private HttpWebRequest _Request { get; set; }

		/// <summary>
		/// Set by BeginResponse so a timer tick arriving afterwards skips aborting a request that
		/// already finished.
		/// </summary>
		private bool _RequestCompleted { get; set; }

		private Timer _Timer { get; set; }

		public void Execute()
		{
			// For a form request the timer starts only in BeginRequest, after the body is written,
			// so the write is not timed.
			if (string.CompareOrdinal(_Request.Method, "POST") == 0 || string.CompareOrdinal(_Request.Method, "PUT") == 0)
			{
				_Request.BeginGetRequestStream(BeginRequest, this);
			}
			else
			{
				_Request.BeginGetResponse(BeginResponse, this);

				var timeoutInMilliseconds = General.OpeConfig.RequestTimeout;
				Logger.GetInstance().AddEntry("Starting request timer with the following timeout (in milliseconds): " + timeoutInMilliseconds, "OpeLib/OpeHttpManager-> ");
				// A period of 0 makes the timer fire once, timeoutInMilliseconds after this call.
				_Timer.Change(timeoutInMilliseconds, 0);
			}
		}

		private static void BeginRequest(IAsyncResult ar)
		{
			// The manager travels as the async state, since this static callback has no instance
			// of its own.
			var transport = ar.AsyncState as OpeHttpManager;
			if (transport != null)
			{
				try
				{
					// With no form values the request stream is taken and closed empty, so no body is sent.
					if (transport.PostValues.Count > 0)
					{
						using (var postWriter = new StreamWriter(transport._Request.EndGetRequestStream(ar)))
						{
							foreach (var value in transport.PostValues)
							{
								// Each field becomes key=value& with only the value URL-encoded,
								// so fields id=7 and n=ab give "id=7&n=ab&" in enumeration order,
								// trailing ampersand included; disposing the writer closes the
								// stream before the response is requested.
								postWriter.Write("{0}={1}&", value.Key, System.Net.HttpUtility.UrlEncode(value.Value));
							}
						}
					}
					else
					{
						transport._Request.EndGetRequestStream(ar).Close();
					}

					transport._Request.BeginGetResponse(BeginResponse, transport);
				}
				catch (Exception ex)
				{
					// A request stream that cannot be had completes the request with the exception.
					transport.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, ex));
					return;
				}

				var timeoutInMilliseconds = General.OpeConfig.RequestTimeout;
				Logger.GetInstance().AddEntry("Starting request timer with the following timeout (in milliseconds): " + timeoutInMilliseconds, "OpeLib/OpeHttpManager-> ");
				try
				{
					// BeginResponse may already have disposed the timer if the response came back
					// quickly, so a failing Change is ignored.
					transport._Timer.Change(timeoutInMilliseconds, 0);
				}
				catch (Exception)
				{
				}
			}
		}

		private static void BeginResponse(IAsyncResult ar)
		{
			var transport = ar.AsyncState as OpeHttpManager;
			if (transport != null)
			{
				// Marked first so a tick that runs after this point skips the abort.
				transport._RequestCompleted = true;

				Logger.GetInstance().AddEntry("Got response. Disposing the request timer.", "OpeLib/OpeHttpManager-> ");
				transport._Timer.Dispose();

				try
				{
					// EndGetResponse rethrows any failure of the exchange, including the abort a
					// timer tick issues.
					var responseObject = (HttpWebResponse)transport._Request.EndGetResponse(ar);

					if (responseObject != null)
					{
						Logger.GetInstance().AddEntry("The request was completed successfully.", "OpeLib/OpeHttpManager-> ");
						var responseStream = responseObject.GetResponseStream();
						using (var responseReader = new StreamReader(responseStream))
						{
							// The whole body is read into one string before subscribers are told.
							transport.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, responseReader.ReadToEnd()));
						}
					}
				}
				catch (WebException webException)
				{
					// A timeout abort surfaces here with status RequestCanceled.
					Logger.GetInstance().AddEntry("A WebException occurred when reading the response. Status: " + webException.Status, "OpeLib/OpeHttpManager-> ");

					var responseText = string.Empty;

					// The error body is read only when the request was not aborted and the server
					// sent content or did not give its length; otherwise the text stays empty.
					if (webException.Status != WebExceptionStatus.RequestCanceled && webException.Response != null && webException.Response.ContentLength != 0)
					{
						var responseStream = webException.Response.GetResponseStream();
						using (var responseReader = new StreamReader(responseStream))
						{
							responseText = responseReader.ReadToEnd();
						}
					}

					if (webException.Response != null)
					{
						// The error response is closed whether or not its body was read.
						webException.Response.Close();
					}

					// Subscribers get the WebException together with whatever error body was read,
					// possibly empty.
					transport.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, responseText, webException));
				}
				catch (Exception ex)
				{
					Logger.GetInstance().AddEntry("An exception occurred when reading the response: " + ex.Message, "OpeLib/OpeHttpManager-> ");
					// Other failures report an empty body together with the exception.
					transport.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, ex));
				}
			}
		}

		private void OnResponseComplete(HttpResponseCompleteEventArgs e)
		{
			// Raised on the thread that ran the async callback; this class does no marshalling.
			if (ResponseComplete != null)
				ResponseComplete(e);
		}

		private void Timer_Tick(object state)
		{
			Logger.GetInstance().AddEntry("Request timer tick. Disposing the request timer.", "OpeLib/OpeHttpManager-> ");
			// The timer is disposed on its first tick, so it cannot fire twice.
			_Timer.Dispose();

			if (!_RequestCompleted)
			{
				Logger.GetInstance().AddEntry("Aborting the request", "OpeLib/OpeHttpManager-> ");
				// Abort makes the pending response callback finish with a WebException, which
				// BeginResponse reports to subscribers.
				_Request.Abort();
			}
		}
	}
}
