/*
 * Read-only result of one HTTP exchange: the async handle, the body text and the exception; the
 * two-argument constructor leaves Error null, which is how a successful read is reported.
 */
using System;

namespace Nokia.OPE.OpeLib.Utilities
{
	public class HttpResponseCompleteEventArgs : EventArgs
	{
		public HttpResponseCompleteEventArgs(IAsyncResult ar, string response) : this(ar, response, null)
		{ }

		public HttpResponseCompleteEventArgs(IAsyncResult ar,
											 string response,
											 Exception error) {
			AsyncResult = ar;
			Response = response;
			Error = error;
		}

		public IAsyncResult AsyncResult { get; private set; }

		public Exception Error { get; private set; }

		public string Response { get; private set; }
	}
}
