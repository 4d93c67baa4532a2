/*
 * Adapts OpeHttpManager to the HttpTransport base: the constructor builds the manager and
 * subscribes to it, Execute starts it, and each manager completion is passed on through the base,
 * which moves it to the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Nokia.OPE.OpeLib.Utilities
{
	internal class OpeHttpTransport : HttpTransport
	{
		public OpeHttpTransport(Uri requestUri,
								string method,
								string authHeader,
								KeyValuePair<string, string>[] postValues)
		{
			HttpManager = new OpeHttpManager(requestUri, method, authHeader, postValues);
			HttpManager.ResponseComplete += HttpManagerResponseComplete;
			// ProcessId is the manager's hash code written as invariant-culture text.
			ProcessId = HttpManager.GetHashCode().ToString(CultureInfo.InvariantCulture);
		}

		protected OpeHttpManager HttpManager { get; set; }

		public override void Execute()
		{
			HttpManager.Execute();
		}

		private void HttpManagerResponseComplete(HttpResponseCompleteEventArgs e)
		{
			OnResponseComplete(e.Response, e.Error, e.AsyncResult);
		}
	}
}
