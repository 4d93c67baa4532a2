/*
 * Base for HTTP transports: a subclass starts the exchange in Execute and reports the outcome
 * through OnResponseComplete, which queues it on the UI dispatcher so subscribers run on that
 * thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Nokia.OPE.OpeLib.Utilities
{
	public abstract class HttpTransport
	{
		protected HttpTransport() { }

		public string ProcessId { get; set; }

		public event HttpTransportCompleteEventHandler ResponseComplete;

		public delegate void HttpTransportCompleteEventHandler(HttpTransport sender, string response, Exception error, IAsyncResult asyncResult);

		public abstract void Execute();

		/// <summary>
		/// The handler is read again inside the queued delegate because subscribers may detach
		/// before it runs.
		/// </summary>
		protected virtual void OnResponseComplete(string response, Exception error, IAsyncResult asyncResult)
		{
			if (ResponseComplete != null)
			{
				var dispatcher = Deployment.Current.Dispatcher;
				dispatcher.BeginInvoke(() =>
				{
					var handler = ResponseComplete;
					if (handler != null)
						handler(this, response, error, asyncResult);
				});
			}
		}
	}
}
